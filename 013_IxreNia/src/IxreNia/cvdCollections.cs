/*
 * Exposes four engine collections to COM clients through one repeated pattern: layers, dimension
 * styles, hatch patterns and lights. Each wrapper stores its engine collection in the inherited
 * mObj and reads it back through Wrapper. Indexing, Add and FindName wrap the engine item in a new
 * COM-visible wrapper on every call. The static cvdDocument.mIgnoreDeleted flag, shared by all
 * four, switches Count and the indexer between raw positions and positions counted only over items
 * not marked Deleted. A client should therefore read both under the same setting.
 */
using System;
using System.Runtime.InteropServices;

namespace IxreNia
{
	/// <summary>
	/// With ClassInterfaceType.None, COM clients reach the class through the vdLayers default
	/// interface, and the fixed Guid keeps its class id stable.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(VDrawI5.vdLayers))]
	[Guid("1D6B8E40-F2A9-4C37-B5D1-0E7A3C9F2B64")]
	public class cvdLayers : cvdObject, VDrawI5.vdLayers
	{
		internal MiviTro.Professional.vdCollections.vdLayers Wrapper
		{
			// The as cast gives null rather than throwing when mObj holds another type.
			get { return this.mObj as MiviTro.Professional.vdCollections.vdLayers; }
		}
		internal cvdLayers(MiviTro.Professional.vdCollections.vdLayers wrapObj)
		{
			this.mObj = wrapObj;
		}
		#region vdLayers Members
		private bool IgnoreDeleted
		{
			get { return cvdDocument.mIgnoreDeleted; }
		}
		/// <summary>
		/// Each read returns a new wrapper, so two reads of one layer give distinct COM objects.
		/// </summary>
		public VDrawI5.vdLayer this[int Index]
		{
			get
			{
				// With the flag set, Index counts only non-deleted layers, walking from the start
				// each time: for A, B (deleted), C, index 1 returns C.
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdPrimaries.vdLayer tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
						{
							if (tmp == Index)
								return new cvdLayer(tmpEntity);
							tmp++;
						}
				}
				return new cvdLayer(Wrapper[Index]);
			}
		}
		public int Count
		{
			get
			{
				// The full pass matches the indexer's numbering when the flag is set: A, B
				// (deleted), C gives 2. Without the flag, the engine's own count is used.
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdPrimaries.vdLayer tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
							tmp++;
					return tmp;
				}
				return Wrapper.Count;
			}
		}
		public VDrawI5.vdLayer Add(string Name)
		{
			return new cvdLayer(Wrapper.Add(Name));
		}
		public VDrawI5.vdLayer FindName(string Name)
		{
			MiviTro.Professional.vdPrimaries.vdLayer tmp = Wrapper.FindName(Name);
			// A name with no match returns null instead of a wrapper around null.
			if (tmp == null)
				return null;
			return new cvdLayer(tmp);
		}
		#endregion
	}

	/// <summary>
	/// Same pattern as cvdLayers, for dimension styles, reading the same shared flag.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(VDrawI5.vdDimstyles))]
	[Guid("A7C2F915-3E8D-4B60-9A4F-D5B1E06C83A2")]
	public class cvdDimstyles : cvdObject, VDrawI5.vdDimstyles
	{
		internal MiviTro.Professional.vdCollections.vdDimstyles Wrapper
		{
			get { return this.mObj as MiviTro.Professional.vdCollections.vdDimstyles; }
		}
		internal cvdDimstyles(MiviTro.Professional.vdCollections.vdDimstyles wrapObj)
		{
			this.mObj = wrapObj;
		}
		#region vdDimstyles Members
		private bool IgnoreDeleted
		{
			get { return cvdDocument.mIgnoreDeleted; }
		}
		public VDrawI5.vdDimstyle this[int Index]
		{
			get
			{
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdPrimaries.vdDimstyle tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
						{
							if (tmp == Index)
								return new cvdDimstyle(tmpEntity);
							tmp++;
						}
				}
				return new cvdDimstyle(Wrapper[Index]);
			}
		}
		public int Count
		{
			get
			{
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdPrimaries.vdDimstyle tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
							tmp++;
					return tmp;
				}
				return Wrapper.Count;
			}
		}
		public VDrawI5.vdDimstyle Add(string Name)
		{
			return new cvdDimstyle(Wrapper.Add(Name));
		}
		public VDrawI5.vdDimstyle FindName(string Name)
		{
			MiviTro.Professional.vdPrimaries.vdDimstyle tmp = Wrapper.FindName(Name);
			if (tmp == null)
				return null;
			return new cvdDimstyle(tmp);
		}
		#endregion
	}

	/// <summary>
	/// Same pattern, for hatch patterns.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(VDrawI5.vdHatchPatterns))]
	[Guid("4E90B3D7-6C21-4F8A-B7E5-2A1D9F0C6E38")]
	public class cvdHatchPatterns : cvdObject, VDrawI5.vdHatchPatterns
	{
		internal MiviTro.Professional.vdCollections.vdHatchPatterns Wrapper
		{
			get { return this.mObj as MiviTro.Professional.vdCollections.vdHatchPatterns; }
		}
		internal cvdHatchPatterns(MiviTro.Professional.vdCollections.vdHatchPatterns wrapObj)
		{
			this.mObj = wrapObj;
		}
		#region vdHatchPatterns Members
		private bool IgnoreDeleted
		{
			get { return cvdDocument.mIgnoreDeleted; }
		}
		public VDrawI5.vdHatchPattern this[int Index]
		{
			get
			{
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdPrimaries.vdHatchPattern tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
						{
							if (tmp == Index)
								return new cvdHatchPattern(tmpEntity);
							tmp++;
						}
				}
				return new cvdHatchPattern(Wrapper[Index]);
			}
		}
		public int Count
		{
			get
			{
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdPrimaries.vdHatchPattern tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
							tmp++;
					return tmp;
				}
				return Wrapper.Count;
			}
		}
		public VDrawI5.vdHatchPattern Add(string Name)
		{
			return new cvdHatchPattern(Wrapper.Add(Name));
		}
		public VDrawI5.vdHatchPattern FindName(string Name)
		{
			MiviTro.Professional.vdPrimaries.vdHatchPattern tmp = Wrapper.FindName(Name);
			if (tmp == null)
				return null;
			return new cvdHatchPattern(tmp);
		}
		#endregion
	}

	/// <summary>
	/// Same pattern, for lights, whose engine items are vdFigures.vdLight rather than a vdPrimaries
	/// type but carry the same Deleted flag.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(VDrawI5.vdLights))]
	[Guid("F3A81C6E-9B42-4D07-8E1F-5C6B2D7A90E1")]
	public class cvdLights : cvdObject, VDrawI5.vdLights
	{
		internal MiviTro.Professional.vdCollections.vdLights Wrapper
		{
			get { return this.mObj as MiviTro.Professional.vdCollections.vdLights; }
		}
		internal cvdLights(MiviTro.Professional.vdCollections.vdLights wrapObj)
		{
			this.mObj = wrapObj;
		}
		#region vdLights Members
		private bool IgnoreDeleted
		{
			get { return cvdDocument.mIgnoreDeleted; }
		}
		public VDrawI5.vdLight this[int Index]
		{
			get
			{
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdFigures.vdLight tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
						{
							if (tmp == Index)
								return new cvdLight(tmpEntity);
							tmp++;
						}
				}
				return new cvdLight(Wrapper[Index]);
			}
		}
		public int Count
		{
			get
			{
				if (IgnoreDeleted)
				{
					int tmp = 0;
					foreach (MiviTro.Professional.vdFigures.vdLight tmpEntity in Wrapper)
						if (!tmpEntity.Deleted)
							tmp++;
					return tmp;
				}
				return Wrapper.Count;
			}
		}
		public VDrawI5.vdLight Add(string Name)
		{
			return new cvdLight(Wrapper.Add(Name));
		}
		public VDrawI5.vdLight FindName(string Name)
		{
			MiviTro.Professional.vdFigures.vdLight tmp = Wrapper.FindName(Name);
			if (tmp == null)
				return null;
			return new cvdLight(tmp);
		}
		#endregion
	}
}
