/*
 * Exposes a drawing's block collection to COM clients by wrapping the engine's vdBlocks held in
 * the inherited mObj, and hands out a new cvdBlock wrapper for each block it returns. Start, Last,
 * Next and Previous share the wrapped collection's ListPosition cursor, so Next and Previous
 * continue from wherever Start, Last, SetPosition or an earlier step left it. When the
 * document-wide mIgnoreDeleted flag is set, navigation, indexing, Count and enumeration skip
 * blocks marked Deleted, so positions and counts refer to live blocks only.
 */
using System;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

using VDrawI5;
using System.Collections;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using vdBlock=MiviTro.Professional.vdPrimaries.vdBlock;
using vdBlocks=MiviTro.Professional.vdCollections.vdBlocks;

using System.IO;
namespace IxreNia
{
	/// <summary>
	/// Summary description for cvdBlocks.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("A088E4C0-E6D3-4fe0-902A-266D79C194A9")]
	[ComDefaultInterface(typeof(VDrawI5.vdBlocks))]
	[ComVisible(true)]
	public class cvdBlocks:cvdObject,VDrawI5.vdBlocks,IEnumerable
	{
		internal vdBlocks Wrapper
		{
			get{return (vdBlocks)mObj;}
		}
		#region constructor

		internal cvdBlocks(vdBlocks wrapObj)
		{
			mObj=wrapObj;
		}
		/// <summary>
		/// Read from a static field on cvdDocument at each access, so toggling it changes later
		/// calls without recreating this wrapper.
		/// </summary>
		private bool IgnoreDeleted
		{
			get{return cvdDocument.mIgnoreDeleted;}
		}
	
		#endregion

		#region public Interface Methods
		
		public VDrawI5.vdBlock Start 
		{
			get
			{
				object o=Wrapper.ListPosition.Start();
				// Steps forward past deleted blocks, so Start yields the first live block and
				// leaves the cursor on it; reaching the end, or an item that is not a vdBlock,
				// gives null.
				if (IgnoreDeleted)
				{	
					vdBlock b=o as vdBlock;
					while(b!=null && b.Deleted)
						b=Wrapper.ListPosition.Next() as vdBlock;
					o=b;
				}
				if (o==null) return null;
				return new cvdBlock(o as vdBlock);
			}
		}
		public VDrawI5.vdBlock Last
		{
			get
			{
				object o=Wrapper.ListPosition.Last();
				// Same filtering as Start, but stepping backward from the end.
				if (IgnoreDeleted)
				{	
					vdBlock b=o as vdBlock;
					while(b!=null && b.Deleted)
						b=Wrapper.ListPosition.Previous() as vdBlock;
					o=b;
				}
				if (o==null) return null;
				return new cvdBlock(o as vdBlock);
			}
		}
		public VDrawI5.vdBlock Next 
		{
			get
			{
				object o=Wrapper.ListPosition.Next();
				if (IgnoreDeleted)
				{	
					vdBlock b=o as vdBlock;
					while(b!=null && b.Deleted)
						b=Wrapper.ListPosition.Next() as vdBlock;
					o=b;
				}
				if (o==null) return null;
				return new cvdBlock(o as vdBlock);
			}
		}
		public VDrawI5.vdBlock Previous 
		{
			get
			{
				object o=Wrapper.ListPosition.Previous();
				if (IgnoreDeleted)
				{	
					vdBlock b=o as vdBlock;
					while(b!=null && b.Deleted)
						b=Wrapper.ListPosition.Previous() as vdBlock;
					o=b;
				}
				if (o==null) return null;
				return new cvdBlock(o as vdBlock);
			}
		}
		public bool SetPosition(VDrawI5.vdBlock entity)
		{
			// The cast throws InvalidCastException unless entity is this assembly's cvdBlock,
			// whose Wrapper holds the engine block to position on.
			return Wrapper.ListPosition.SetPosition(((cvdBlock)entity).Wrapper);
		}
		public VDrawI5.vdBlock this[int Index] 
		{
			get 
			{
				// Only live blocks are counted: with [A, deleted B, C], Index 1 returns C. An
				// index not reached in this loop falls through to the raw positional lookup below.
				if (IgnoreDeleted) 
				{
					int cnt=0;
					foreach(vdBlock b in Wrapper)
					{
						if (!b.Deleted)
						{
							if (cnt==Index)
								return new cvdBlock(b);
							cnt++;
						}
					}
				}
				return new cvdBlock(Wrapper[Index]);
			}
		}
		public int Count
		{
			get
			{
				// Linear scan on every call while deleted blocks are hidden.
				if (IgnoreDeleted)
				{
					int cnt=0;
					foreach(vdBlock b in Wrapper)
						if (!b.Deleted)cnt++;
					return cnt;
				}
				return Wrapper.Count;
			}
		}

		public VDrawI5.vdBlock FindName(System.String Name)
		{
			vdBlock b=Wrapper.FindName(Name);
			if (b==null)return null;
			return new cvdBlock(b);
		}
		public bool AddItem(VDrawI5.vdBlock Object)
		{
			// Returns true whenever the cast and the engine add do not throw.
			Wrapper.AddItem(((cvdBlock)Object).Wrapper);
			return true;
		}
		public bool RemoveItem(VDrawI5.vdBlock Object)
		{
			return Wrapper.RemoveItem(((cvdBlock)Object).Wrapper);
		}
		public VDrawI5.vdBlock AddFromFile(string FileName, bool redefine)
		{
			vdBlock b=Wrapper.AddFromFile(FileName,redefine);
			if (b==null)return null;
			return new cvdBlock(b);
		}
		public VDrawI5.vdBlock Add(System.String Name, Object BasePoint)
		{
			vdBlock b=Wrapper.Add(Name);
			if (b==null)return null;
			// Origin is set only after the engine created the block, from the COM variant
			// converted to a gPoint.
			b.Origin=Variants.Variant2GPoint(BasePoint);
			return new cvdBlock(b);
		}

		public VDrawI5.vdBlock AddFromMemory(string BlockName, object ByteArray) 
		{
			vdBlock b=null;
			// Any failure while converting the variant or reading the stream is caught and
			// reported as a null result instead of an exception.
			try
			{
				ByteArray bary=Variants.Variant2Bytes(ByteArray);
				if (bary==null)return null;
				MemoryStream stream=new MemoryStream(bary.ToByteArray());
				b=Wrapper.AddFromStream(BlockName,stream);
				stream.Close();
			}
			catch
			{
				b=null;
			}
			if (b==null)return null;
			return new cvdBlock(b);
		}
		public VDrawI5.vdBlock AddFromMemoryString(string BlockName, string MemoryString, int flag) 
		{
			if(MemoryString==null) return null;
			vdBlock outbl=null;
			try
			{
				// Text that is not valid Base64 raises FormatException, which the catch turns into
				// null.
				byte[] bary=Convert.FromBase64String(MemoryString);
				MemoryStream stream=new MemoryStream(bary);
				outbl=Wrapper.AddFromStream(BlockName,stream,true);
				stream.Close();
			}
			catch
			{
				outbl=null;
			}
			if (outbl==null)return null;
			return new cvdBlock(outbl);
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			int cnt=0;
			// Builds a snapshot array sized by Count; since Count applies the same deleted filter
			// as this loop, every slot gets filled, and later changes to the collection do not
			// affect an enumeration already handed out.
			Array ary=Array.CreateInstance(typeof(object),this.Count);
			foreach(vdBlock bl in Wrapper)
				if (!IgnoreDeleted || !bl.Deleted)
				{
					object o=(object)new cvdBlock(bl);
					ary.SetValue(o,cnt);
					cnt++;
				}
			return ary.GetEnumerator();
		}
		#endregion
	}
}
