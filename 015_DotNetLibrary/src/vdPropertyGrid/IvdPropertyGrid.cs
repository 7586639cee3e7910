using System.Runtime.InteropServices;
using MiviTro.Professional.Utilities;
namespace vdPropertyGrid
{
    /// <summary>
    /// Default COM interface of the control, named by vdPropertyGrid in ComDefaultInterface. With
    /// no InterfaceType attribute it is exposed as dual, so COM clients bind by this GUID and by
    /// member order. Reordering or inserting members, or changing the GUID, breaks clients built
    /// against the current layout, so new members go at the end. In the implementation the
    /// SelectedObject getter returns the grid's SelectedObjects array, not the single object that
    /// was set. Font holds only a font family name, and the current point size is kept. ReadOnly is
    /// applied only while an object is being assigned to the grid.
    /// </summary>
    [Guid("62629E45-34AC-4F3B-8427-0417B21E058C")]
    [ComVisible(true)]
    public interface IvdPropertyGrid
    {
        /// <summary>
        /// Refreshes the PropertyGrid..
        /// </summary>
        void RefreshGrid();

        /// <summary>
        /// Gets or sets the SelectedObject (https://docs.microsoft.com/en-us/dotnet/api/system.windows.forms.control.selectedobject).
        /// </summary>
        object SelectedObject { get; set; }

        /// <summary>
        /// Clears the PropertyGrid...
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets or sets the font used by the PropertyGrid.
        /// </summary>
        /// 
        string Font { get; set; }

        /// <summary>
        /// Gets or sets affects only vdBaseObject and its derived objects and causes it to be editable.
        /// </summary>
       
        bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the UseGroupItems.
        /// </summary>
        bool UseGroupItems { get; set; }

    }

    /// <summary>
    /// Dispatch-only source interface that COM clients sink to receive the control's events.
    /// Clients are called through DispIds 10 to 14, so those numbers must not change or be reused.
    /// ComSourceInterfaces ties the control's .NET events to these methods by name, so each event
    /// and its method here must keep the same name and parameter list. Every ref parameter is an
    /// answer from the handler. The values written to isvisible and isreadonly go back to the
    /// shared descriptor filter, and setting cancel to true rejects the new grid item or selected
    /// object. The control always passes null as OldValue. While
    /// GlobalizedDictionary.FreezeGridEvents is set, the two selection events are not raised and
    /// every change is accepted.
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("C9254727-5116-4D2B-AD1F-632199B65B39"),
     InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IvdPropertyGridEvents
    {
        /// <summary>
        /// Occurs when change Value of a property..
        /// </summary>
        /// <module>vdPropertyGrid</module>
        /// <keywords>SelectedObject,editing, PropertyChange</keywords>
        /// <module>vdPropertyGrid</module>
        /// <example>  
        /// <code> 
        /// // In this example occur if a value of a property has changed by the propertyGrid.
        /// // displays the changed properties. 
        /// 
        /// Private Sub VDPR_PropertyValueChanged(ByVal PropertyName As String, ByRef OldValue As Object) Handles VDPR.PropertyValueChanged
        ///     // object to hold the new Value
        ///     Dim NewObject As Object
        ///     //get the new Value from PropertyGrid SelectedObject
        ///     NewObject = VDPR.SelectedObject
        /// 
        ///     //get the Value byReflection
        ///     Dim type As Type = NewObject.GetType
        ///     Dim pInfo As System.Reflection.PropertyInfo = type.GetProperty(PropertyName)
        ///     Dim NewValue As Object = pInfo.GetValue(NewObject, Nothing)
        ///     MsgBox(PropertyName + ": " + OldValue.ToString + "=>" + NewValue.ToString)
        ///     OldValue = NewValue //set the New Value
        /// 
        /// End Sub
        /// </code>
        /// <code source="WinForm_Demo\WinForm_Cs_Demo\Form1.cs" region="VDPR_PropertyValueChanged" title="C#.NET" />
        /// <code source="WinForm_Demo\WinForm_VBNet_Demo\Form1.vb" region="VDPR_PropertyValueChanged" title="VB.NET" />
        /// </example>
        
        [DispId(10)]
        void PropertyValueChanged(string propertyName, [MarshalAs(UnmanagedType.Struct)]ref object OldValue);

        /// <summary>
        /// Occurs while formatting a property on the control. 
        /// </summary>
        /// <param name="ComponentTypeName">The name of the Property ComponentType(ex MiviTro.Professional.ActionTools.vdKeyboard)</param>
        /// <param name="PropertyName">The name of the Property </param>
        /// <param name="isvisible">A value indicating whether or not the Property should be visible</param>
        /// <module>vdPropertyGrid</module>
        /// <keywords>SelectedObject,editing, filtering</keywords>
        [DispId(11)]
        void FilterVisibilityProperty(string ComponentTypeName, string PropertyName, ref bool isvisible);

        /// <summary>
        /// Occurs while formatting a property on the control. 
        /// </summary>
        /// <param name="ComponentTypeName">The name of the Property ComponentType(ex MiviTro.Professional.ActionTools.vdKeyboard)</param>
        /// <param name="PropertyName">The name of the Property </param>
        /// <param name="isreadonly">A value indicating whether or not the Property should be editable</param>
        /// <module>vdPropertyGrid</module>
        /// <keywords>SelectedObject,editing, filtering</keywords>
        [DispId(12)]
        void FilterReadOnlyProperty(string ComponentTypeName, string PropertyName, ref bool isreadonly);

        /// <summary>
        /// Occurs whenever a property is selected from the PropertyGrid
        /// </summary>
        /// <param name="oldComponentTypeName">The old name of the Property ComponentType(ex MiviTro.Professional.ActionTools.vdKeyboard)</param>
        /// <param name="oldPropertyName">The old name of the Property </param>
        /// <param name="newComponentTypeName">The new name of the Property ComponentTypeName(ex MiviTro.Professional.ActionTools.vdKeyboard)</param>
        /// <param name="newPropertyName">The new name of the Property</param>
        /// <param name="cancel">A Value indicating if the SelectedGridItem may be selected</param>
        /// <module>vdPropertyGrid</module>
        /// <keywords>SelectedObject,editing, SelectedGridItem</keywords>
        [DispId(13)]
        void SelectedGridItemChanged(string oldComponentTypeName, string oldPropertyName, string newComponentTypeName, string newPropertyName, ref bool cancel);

        /// <summary>
        /// Occurs whenever a Object is selected from the PropertyGrid SelectedObject
        /// </summary>
        /// <param name="newObject">the new SelectedObject</param>
        /// <param name="cancel">A Value indicating if the SelectedObject may be selected</param>
        /// <module>vdPropertyGrid</module>
        /// <keywords>SelectedObject,editing, SelectedGridItem</keywords>
        [DispId(14)]
        void SelectedObjectChange([MarshalAs(UnmanagedType.IDispatch)]object newObject, ref bool cancel);
    }

    /// <summary>
    /// Occurs when change Value of a property..
    /// </summary>
    /// <module>vdPropertyGrid</module>
    /// <keywords>SelectedObject,editing, PropertyChange</keywords>
    /// <module>vdPropertyGrid</module>
    /// <example>  
    /// <code> 
    /// // In this example occur if a value of a property has changed by the propertyGrid.
    /// // displays the changed properties. 
    /// 
    /// Private Sub VDPR_PropertyValueChanged(ByVal PropertyName As String, ByRef OldValue As Object) Handles VDPR.PropertyValueChanged
    ///     // object to hold the new Value
    ///     Dim NewObject As Object
    ///     //get the new Value from PropertyGrid SelectedObject
    ///     NewObject = VDPR.SelectedObject
    /// 
    ///     //get the Value byReflection
    ///     Dim type As Type = NewObject.GetType
    ///     Dim pInfo As System.Reflection.PropertyInfo = type.GetProperty(PropertyName)
    ///     Dim NewValue As Object = pInfo.GetValue(NewObject, Nothing)
    ///     MsgBox(PropertyName + ": " + OldValue.ToString + "=>" + NewValue.ToString)
    ///     OldValue = NewValue //set the New Value
    /// 
    /// End Sub
    /// </code>
    /// <code source="WinForm_Examples\WinForm_Cs_Examples\Form1.cs" region="VDPR_PropertyValueChanged" title="C#" />
    /// <code source="WinForm_Examples\WinForm_VBNet_Examples\Form1.vb" region="VDPR_PropertyValueChanged" title="VB.Net" />
    /// </example>
    [ComVisible(false)]
    public delegate void PropertyValueChangedDelegate(string propertyName, [MarshalAs(UnmanagedType.Struct)]ref object OldValue);

    /// <summary>
    /// Occurs whenever a property is selected from the PropertyGrid..
    /// </summary>
    /// <param name="oldComponentTypeName">The old name of the Property ComponentType(ex MiviTro.Professional.ActionTools.vdKeyboard)</param>
    /// <param name="oldPropertyName">The old name of the Property </param>
    /// <param name="newComponentTypeName">The new name of the Property ComponentTypeName(ex MiviTro.Professional.ActionTools.vdKeyboard)</param>
    /// <param name="newPropertyName">The new name of the Property</param>
    /// <param name="cancel">A Value indicating if the SelectedGridItem may be selected</param>
    /// <module>vdPropertyGrid</module>
    /// <keywords>SelectedObject,editing, SelectedGridItem</keywords>
    [ComVisible(false)]
    public delegate void SelectedGridItemChangedDelegate(string oldComponentTypeName, string oldPropertyName, string newComponentTypeName, string newPropertyName, ref bool cancel);

    /// <summary>
    /// Occurs whenever a Object is selected from the PropertyGrid SelectedObject.
    /// </summary>
    /// <param name="newObject">the new SelectedObject</param>
    /// <param name="cancel">A Value indicating if the SelectedObject may be selected</param>
    /// <module>vdPropertyGrid</module>
    /// <keywords>SelectedObject,editing, SelectedGridItem</keywords>
    [ComVisible(false)]
    public delegate void SelectedObjectChangeDelegate([MarshalAs(UnmanagedType.IDispatch)] object newObject, ref bool cancel);
}
