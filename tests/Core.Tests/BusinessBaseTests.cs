/*
 * Checks three behaviours of the GUIT business types. A Matrix raises PropertyChanged with the
 * property's name and survives a BinaryFormatter round trip. Its non-public deserialization
 * constructor refuses a Version entry of 1. A deep handler on a BusinessCollection hears Clear
 * once and nothing from the removed items afterwards.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GUIT;
using Xunit;

public class BusinessBaseTests
{
    [Fact]
    public void MatrixNotifiesAndRoundTrips()
    {
        var m = new Matrix();
        string changed = null;
        m.PropertyChanged += (s, e) => changed = e.PropertyName;
        m.Origin = new ThreeTuple<double>(1, 2, 3);
        Assert.Equal("Origin", changed);

        var f = new BinaryFormatter();
        var ms = new MemoryStream();
        f.Serialize(ms, m);
        // Rewinds the stream so Deserialize reads from the start rather than from the end just
        // written.
        ms.Position = 0;
        var back = (Matrix)f.Deserialize(ms);
        Assert.Equal(m.ToString(), back.ToString());
        Assert.Equal(2.0, back.Origin.Y);
    }

    [Fact]
    public void NewerVersionIsRefused()
    {
        var info = new SerializationInfo(typeof(Matrix), new FormatterConverter());
        info.AddValue("Version", 1);
        var ctor = typeof(Matrix).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance,
            null, new[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
        // Reflection wraps whatever the constructor throws in TargetInvocationException, so the
        // refusal is checked on InnerException.
        var ex = Assert.Throws<TargetInvocationException>(() => ctor.Invoke(new object[] { info, new StreamingContext() }));
        Assert.IsType<SerializationException>(ex.InnerException);
    }

    // Change tracking: a handler on a collection and its items hears the collection cleared, and no more from the
    // items that left it.
    [Fact]
    public void DeepHandlerHearsClearAndLeavesClearedItems()
    {
        var items = new BusinessCollection<SixTuple<double>> { new SixTuple<double>(), new SixTuple<double>() };
        var cleared = items[0];
        int heard = 0;
        items.SubscribeValueChangedDeepHandler(() => heard++);

        items.Clear();
        Assert.Equal(1, heard);
        // The item is no longer in the collection, so this change must leave the count at 1.
        cleared.Axial.X = 1;
        Assert.Equal(1, heard);
    }
}
