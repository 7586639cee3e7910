/*
 * Exposes a drawing's native entity collection to COM clients through the VDrawI5.vdEntities
 * interface, and wraps each native figure it hands out in a matching cvd wrapper. Start, Last,
 * Next and Previous all move the collection's shared ListPosition cursor, so what each returns
 * depends on the calls made before it. A static flag on cvdDocument decides whether figures marked
 * Deleted are hidden from navigation, indexing, Count and enumeration. Each Add method builds a
 * native figure, links it to the collection's document, converts the COM variant arguments through
 * the Variants helpers, adds the figure to the collection and returns a new wrapper around it.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdDelegates;


namespace IxreNia
{
    /// <summary>
    /// Registered for COM with a fixed GUID and no generated class interface, so clients reach it
    /// only through VDrawI5.vdEntities and IEnumerable.
    /// </summary>
    [Guid("052568DB-8C1D-427e-9374-297E23BA9345"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true),
    ComDefaultInterface(typeof(VDrawI5.vdEntities))]

    public class cvdEntities:cvdObject, VDrawI5.vdEntities, System.Collections.IEnumerable
    {
        /// <summary>
        /// Hides the base Wrapper and casts the stored mObj to the native entity collection; every
        /// member below works through this cast.
        /// </summary>
        internal new MiviTro.Professional.vdCollections.vdEntities Wrapper {get{return (MiviTro.Professional.vdCollections.vdEntities)mObj;}}

        /// <summary>
        /// Only code in this assembly can create the wrapper; the native collection is kept in the
        /// inherited mObj field.
        /// </summary>
        internal cvdEntities(MiviTro.Professional.vdCollections.vdEntities wrapObj) {mObj = wrapObj;}

        /// <summary>
        /// Reads the static cvdDocument flag on every access, so a change affects all instances
        /// from their next call onward.
        /// </summary>
        private bool IgnoreDeleted => cvdDocument.mIgnoreDeleted;

        //IvdEntities Members

        public VDrawI5.vdFigure Start
        {
            get
            {
                // Moves the cursor to the first entity; when deleted figures are skipped, the
                // cursor is left on the first live one, so a following Next continues from there.
                var entity = Wrapper.ListPosition.Start();
                var fig = entity as vdFigure;

                //make sure we skip deleted ones
                if (IgnoreDeleted)
                {
                    while (fig != null && fig.Deleted) fig = Wrapper.ListPosition.Next() as vdFigure;
                    // When skipping, the result becomes the figure found by the loop, so a list
                    // that holds only deleted figures gives null.
                    entity = fig;
                }

                //return null if there is no entity
                return entity == null ? null : cvdFigure.Create(entity as vdFigure);
            }
        }
        
        public VDrawI5.vdFigure Last
        {
            get
            {
                // Moves the cursor to the last entity and, when skipping, walks backward until it
                // reaches a live figure or runs out.
                var entity = Wrapper.ListPosition.Last();
                var fig = entity as vdFigure;

                //make sure we skip deleted ones
                if (IgnoreDeleted)
                {
                    while (fig != null && fig.Deleted) fig = Wrapper.ListPosition.Previous() as vdFigure;
                    entity = fig;
                }

                //return null if there is no entity
                return entity == null ? null : cvdFigure.Create(entity as vdFigure);
            }
        }
        
        public VDrawI5.vdFigure Next
        {
            get
            {
                // Advances from wherever Start, Last, SetPosition or an earlier Next or Previous
                // left the cursor, and skips forward past deleted figures when the flag is set.
                var entity = Wrapper.ListPosition.Next();
                var fig = entity as vdFigure;

                //make sure we skip deleted ones
                if (IgnoreDeleted)
                {
                    while (fig != null && fig.Deleted) fig = Wrapper.ListPosition.Next() as vdFigure;
                    entity = fig;
                }

                //return null if there is no entity
                return entity == null ? null : cvdFigure.Create(entity as vdFigure);
            }
        }

        public VDrawI5.vdFigure Previous
        {
            get
            {
                // Steps the shared cursor back one entity, then keeps stepping back past deleted
                // figures when the flag is set.
                var entity = Wrapper.ListPosition.Previous();
                var fig = entity as vdFigure;

                //make sure we skip deleted ones
                if (IgnoreDeleted)
                {
                    while (fig != null && fig.Deleted) fig = Wrapper.ListPosition.Previous() as vdFigure;
                    entity = fig;
                }

                //return null if there is no entity
                return entity == null ? null : cvdFigure.Create(entity as vdFigure);
            }
        }

        /// <summary>
        /// Puts the cursor on the native object behind the given wrapper, so the next Next or
        /// Previous continues from it; the native call's result is returned as is, and a null
        /// argument throws when WrapperObject is read.
        /// </summary>
        public bool SetPosition(VDrawI5.vdFigure entity)
        {
            return Wrapper.ListPosition.SetPosition(entity.WrapperObject);
        }
        
        public VDrawI5.vdFigure this[int Index]
        {
            get
            {
                // When deleted figures are hidden, Index counts live figures only: with [A
                // deleted, B, C], index 1 gives C. If no live figure matches, control falls
                // through to the plain positional lookup below.
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (var fig in Wrapper)
                    {
                        if (!fig.Deleted)
                        {
                            if (i == Index)
                                return cvdFigure.Create(fig);
                            
                            i++;
                        }
                    }
                }
                
                return cvdFigure.Create(Wrapper[Index]);
            }
        }

        /// <summary>
        /// With the flag set this scans the whole collection on every call, so loops that test
        /// Count on each pass scan it again each time.
        /// </summary>
        public int Count
        {
            get
            {
                //return count of non deleted if ignore = true
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (var fig in Wrapper)
                        if (!fig.Deleted)
                            i++;
                        
                    return i;
                }

                return Wrapper.Count;
            }
        }
        
        /// <summary>
        /// Creates the figure from the name through cvdFigure.Create and then adds it through
        /// AddItem, so both wrapper and native object exist before the add.
        /// </summary>
        public VDrawI5.vdFigure Add(string Name)
        {
            cvdFigure figure = cvdFigure.Create(Name);
            AddItem(figure);
            return figure;
        }
        
        /// <summary>
        /// Name is parsed as a handle, not as a figure name. The document is searched first, and
        /// the match is returned only if this collection holds it, so a figure found in another
        /// collection gives null.
        /// </summary>
        public VDrawI5.vdFigure FindName(string Name)
        {
            var id = new MiviTro.Professional.vdObjects.vdHandle(Name);
            var fig = Wrapper.Document.FindFromHandle(id, typeof(MiviTro.Professional.vdPrimaries.vdFigure));
            return (fig == null ?
                       null :
                       Wrapper.FindItem(fig as MiviTro.Professional.vdPrimaries.vdFigure) ?
                           cvdFigure.Create(fig as MiviTro.Professional.vdPrimaries.vdFigure) :
                           null);
        }

        /// <summary>
        /// Gives false only for a null argument; otherwise it reports true whatever the native
        /// AddItem does.
        /// </summary>
        public bool AddItem(VDrawI5.vdFigure Object)
        {
            if (Object == null)
                return false;
            
            Wrapper.AddItem(Object.WrapperObject);
            return true;
        }

        /// <summary>
        /// Returns the native RemoveItem result unchanged.
        /// </summary>
        public bool RemoveItem(VDrawI5.vdFigure Object)
        {
            return (Wrapper.RemoveItem(Object.WrapperObject));
        }

        /// <summary>
        /// Only the value 1 means back; every other value, including -1, passes false to the native
        /// ChangeOrder.
        /// </summary>
        public void ChangeOrder(VDrawI5.vdFigure Object, Int16 ToBack)
        {
            Wrapper.ChangeOrder(Object.WrapperObject as vdFigure, ToBack == 1 ? true : false);
        }

        /// <summary>
        /// Only sets the Deleted mark and keeps every figure in the collection; with the flag set
        /// they then vanish from Count, the indexer and enumeration, but with it clear they are
        /// still counted.
        /// </summary>
        public void EraseAll()
        {
            foreach (var fig in Wrapper)
            {
                fig.Deleted = true;
            }
        }

        /// <summary>
        /// Each Add method follows the same order: link the new figure to the document without
        /// registering it, apply document defaults, set its geometry, add it to the collection,
        /// then wrap it.
        /// </summary>
        public VDrawI5.vdPolyline AddPolyLine(object VertexArray)
        {
            MiviTro.Professional.vdFigures.vdPolyline Plyln = new MiviTro.Professional.vdFigures.vdPolyline();
            Plyln.SetUnRegisterDocument(Wrapper.Document);
            Plyln.setDocumentDefaults();
            // The COM vertex array is turned into the native vertex list by the Variants helper
            // before the polyline joins the collection.
            Plyln.VertexList = Variants.Variant2Vertexes(VertexArray);
            
            Wrapper.AddItem(Plyln);
            
            cvdPolyline ret = new cvdPolyline(Plyln);
            return ret;
        }

        public VDrawI5.vdLine AddLine(object StartPoint, object EndPoint)
        {
            vdLine Line = new vdLine();
            Line.SetUnRegisterDocument(Wrapper.Document);
            Line.setDocumentDefaults();
            // Both end points arrive as COM variants and are converted one by one into native
            // points.
            Line.StartPoint = Variants.Variant2GPoint(StartPoint);
            Line.EndPoint = Variants.Variant2GPoint(EndPoint);
            Wrapper.AddItem(Line);

            cvdLine ret = new cvdLine(Line);
            return ret;
        }
        
        public VDrawI5.vdArc AddArc(object CenterPoint, double Radius, double StartAngle, double EndAngle)
        {
            //create the vdArc object
            vdArc Arc = new vdArc();
            // Radius and both angles are stored exactly as passed, with no conversion or range
            // check.
            Arc.SetUnRegisterDocument(Wrapper.Document);
            Arc.setDocumentDefaults();

            // assign the center's point
            Arc.Center = Variants.Variant2GPoint(CenterPoint);

            // assign the Radius
            Arc.Radius = Radius;

            // assign the StartAngle
            Arc.StartAngle = StartAngle;

            //assign the End angle
            Arc.EndAngle = EndAngle;

            // add the Arc to the vdEntities collection
            Wrapper.AddItem(Arc);

            // wrap the created object
            cvdArc ret = new cvdArc(Arc);

            return ret;
        }

        public VDrawI5.vdText AddText(string TextString, object InsertionPoint, double Height)
        {
            vdText text = new vdText();
            text.SetUnRegisterDocument(Wrapper.Document);
            text.setDocumentDefaults();
            // Builds a new string from the argument's characters; a null TextString throws here,
            // before anything is added.
            text.TextString = new string(TextString.ToCharArray());
            text.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);
            text.Height = Height;
            Wrapper.AddItem(text);

            cvdText ret = new cvdText(text);
            return ret;
        }
        
        public VDrawI5.vdCircle AddCircle(object CenterPoint, double Radius)
        {
            vdCircle circle = new vdCircle();
            circle.SetUnRegisterDocument(Wrapper.Document);
            circle.setDocumentDefaults();
            // The radius is stored unchecked, unlike AddEllipse, which takes absolute values.
            circle.Center = Variants.Variant2GPoint(CenterPoint);
            circle.Radius = Radius;
            Wrapper.AddItem(circle);

            cvdCircle ret = new cvdCircle(circle);
            return ret;
        }

        /// <summary>
        /// Builds the insert but does not add it to the collection; InsertBlock does that. Returns
        /// null when no block can be found or loaded.
        /// </summary>
        internal VDrawI5.vdInsert CreateInsertObject(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation)
        {
            //determine if it's a file or existing block.
            bool blockNoFile = false;
            string blkName = (string) Name.Clone();
            bool forceToInsertInto = false;

            // Only names the document accepts as an openable format are treated as files; any
            // other name is looked up as an existing block.
            if (Wrapper.Document.IsvalidOpenFormat(Name))
            {
                blockNoFile = true;

                // A leading '=' sets forceToInsertInto, and TrimStart then strips every leading
                // '=' and space, so "= =x" becomes "x". Names that are not openable formats keep
                // the '=' as part of the block name.
                if (Name.StartsWith("="))
                {
                    forceToInsertInto = true;
                    blkName = blkName.TrimStart(new char[] {'=', ' '});
                }
            }

            vdBlock blk = null;

            if (blockNoFile) //create and add the block from file
                blk = Wrapper.Document.Blocks.AddFromFile(blkName, forceToInsertInto);
            else //try to get the block
                blk = Wrapper.Document.Blocks.FindName(blkName);

            // Without a block no insert is built, and the caller gets null.
            if (blk == null) //no block, no insert!
                return null;

            //create the insert object
            vdInsert insertObj = new vdInsert();
            insertObj.SetUnRegisterDocument(Wrapper.Document);
            insertObj.setDocumentDefaults();
            insertObj.Block = blk;
            insertObj.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);
            insertObj.Xscale = Xscale;
            insertObj.Yscale = Yscale;
            insertObj.Rotation = Rotation;

            // Runs only after Block is assigned, so the default attributes are built against the
            // chosen block.
            insertObj.CreateDefaultAttributes();

            return new cvdInsert(insertObj);
        }

        public VDrawI5.vdInsert InsertBlock(object InsertionPoint, string Name, double Xscale,
            double Yscale, double Rotation)
        {
            // If CreateInsertObject gives null, the cast keeps null, AddItem returns false and
            // null reaches the caller.
            cvdInsert Insert = (cvdInsert) CreateInsertObject(InsertionPoint, Name, Xscale, Yscale, Rotation);
            AddItem(Insert);
            return Insert;
        }

        public VDrawI5.vdAttrib AddAttrib(bool InVisibleMode, string TagString, string PromptString,
            string ValueString, object InsPoint, double Height)
        {
            // Builds an attribute definition, not an attribute, but hands it out wrapped as
            // cvdAttrib.
            vdAttribDef AttDef = new vdAttribDef();
            AttDef.SetUnRegisterDocument(Wrapper.Document);
            AttDef.setDocumentDefaults();
            AttDef.InVisibleMode = InVisibleMode;
            // Tag, prompt and value strings are each copied into new strings, so a null for any of
            // them throws before the definition is added.
            AttDef.TagString = new string(TagString.ToCharArray());
            AttDef.PromptString = new string(PromptString.ToCharArray());
            AttDef.ValueString = new string(ValueString.ToCharArray());
            AttDef.InsertionPoint = Variants.Variant2GPoint(InsPoint);
            AttDef.Height = Height;
            Wrapper.AddItem(AttDef);
            cvdAttrib attribute = new cvdAttrib(AttDef);
            return attribute;
        }

        public VDrawI5.vdEllipse AddEllipse(object CenterPoint, double MajorLength, double MinorLength)
        {
            //create the vdEllipse object
            vdEllipse Ellipse = new vdEllipse();
            Ellipse.SetUnRegisterDocument(Wrapper.Document);
            Ellipse.setDocumentDefaults();

            //assign the center point
            Ellipse.Center = Variants.Variant2GPoint(CenterPoint);

            // assign the MajorLength
            Ellipse.MajorLength = Math.Abs(MajorLength);

            // assign the MinorLength
            Ellipse.MinorLength = Math.Abs(MinorLength);

            // add to the vdEntities collection
            Wrapper.AddItem(Ellipse);

            //finally wrap the created object
            cvdEllipse ret = new cvdEllipse(Ellipse);
            return ret;
        }

        public VDrawI5.vdRect AddRect(object InsertionPoint, double Width, double Height)
        {
            // create the vdRect object
            vdRect rect = new vdRect();
            rect.SetUnRegisterDocument(Wrapper.Document);
            rect.setDocumentDefaults();

            //assign the Insertion point
            rect.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);

            // assign the Width
            rect.Width = Width;

            //assign the Height
            rect.Height = Height;

            // add the 2D rectangle to the collection
            Wrapper.AddItem(rect);

            //finally we wrap the created object and return it to the client
            cvdRect ret = new cvdRect(rect);
            return ret;
        }
        
        public VDrawI5.vdImage AddImage(string FileName, object InsertionPoint, double Scale)
        {
            // The image definition is first added to the document's image table; if that gives
            // null, no figure is built and null is returned.
            vdImageDef img = Wrapper.Document.Images.Add(FileName);
            if (img == null)
                return null;

            vdImage image = new vdImage();
            image.SetUnRegisterDocument(Wrapper.Document);
            image.setDocumentDefaults();
            image.ImageDefinition = img;
            image.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);
            image.ImageScale = Scale;

            Wrapper.AddItem(image);
            cvdImage ret = new cvdImage(image);
            return ret;
        }

        public VDrawI5.vdDimension AddDimAligned(object ExtLine1Point, object ExtLine2Point,
            object LinePosition)
        {
            MiviTro.Professional.vdFigures.vdDimension aldim = new MiviTro.Professional.vdFigures.vdDimension();
            aldim.SetUnRegisterDocument(Wrapper.Document);
            aldim.setDocumentDefaults();
            // Aligned dimensions use the two extension points plus the line position.
            aldim.dimType = VdConstDimType.dimAligned;
            aldim.DefPoint1 = Variants.Variant2GPoint(ExtLine1Point);
            aldim.DefPoint2 = Variants.Variant2GPoint(ExtLine2Point);
            aldim.LinePosition = Variants.Variant2GPoint(LinePosition);
            
            Wrapper.AddItem(aldim);

            cvdDimension ret = new cvdDimension(aldim);
            return ret;
        }
        
        public VDrawI5.vdDimension AddDimRotated(object ExtLine1Point, object ExtLine2Point,
            object LinePosition, double RotationAngle)
        {
            MiviTro.Professional.vdFigures.vdDimension rotdim = new MiviTro.Professional.vdFigures.vdDimension();
            rotdim.SetUnRegisterDocument(Wrapper.Document);
            rotdim.setDocumentDefaults();
            // The rotated type is the same as the aligned one plus an explicit Rotation set from
            // RotationAngle.
            rotdim.dimType = VdConstDimType.dimRotated;
            rotdim.DefPoint1 = Variants.Variant2GPoint(ExtLine1Point);
            rotdim.DefPoint2 = Variants.Variant2GPoint(ExtLine2Point);
            rotdim.LinePosition = Variants.Variant2GPoint(LinePosition);
            rotdim.Rotation = RotationAngle;

            Wrapper.AddItem(rotdim);
            cvdDimension ret = new cvdDimension(rotdim);
            return ret;
        }
        
        public VDrawI5.vdPoint AddPoint(object point)
        {
            vdPoint pt = new vdPoint();
            pt.SetUnRegisterDocument(Wrapper.Document);
            pt.setDocumentDefaults();
            pt.InsertionPoint = Variants.Variant2GPoint(point);
            
            Wrapper.AddItem(pt);
            
            cvdPoint ret = new cvdPoint(pt);
            return ret;
        }

        public VDrawI5.vd3DFace Add3DFace(object VertexList)
        {
            vd3DFace face = new vd3DFace();
            face.SetUnRegisterDocument(Wrapper.Document);
            face.setDocumentDefaults();
            face.VertexList = Variants.Variant2GPoints(VertexList);
            // Exactly four points are required; any other count throws before the face is added,
            // so the collection is left as it was.
            if (face.VertexList.Count != 4)
                throw new MiviTro.Professional.Exceptions.vdGeneralException("Wrong input value");
            
            Wrapper.AddItem(face);
            
            cvd3DFace ret = new cvd3DFace(face);
            return ret;
        }

        public VDrawI5.vdPolyface AddPolyFace(object VertexList, object FaceList)
        {
            vdPolyface mesh = new vdPolyface();
            mesh.SetUnRegisterDocument(Wrapper.Document);
            mesh.setDocumentDefaults();
            // The vertex and face arrays are passed through cvdPolyface's own setters, which do
            // the conversion, before the mesh is added.
            var ret = new cvdPolyface(mesh) {VertexList = VertexList, FaceList = FaceList};

            Wrapper.AddItem(mesh);
            return ret;
        }

        public VDrawI5.vdDimension AddDimDiameter(object DefPoint1, object DefPoint2)
        {
            MiviTro.Professional.vdFigures.vdDimension diadim = new MiviTro.Professional.vdFigures.vdDimension();
            diadim.SetUnRegisterDocument(Wrapper.Document);
            diadim.setDocumentDefaults();
            diadim.dimType = VdConstDimType.dimDiameter;
            diadim.DefPoint1 = Variants.Variant2GPoint(DefPoint1);
            // The second point becomes LinePosition; DefPoint2 is not set for diameter dimensions.
            diadim.LinePosition = Variants.Variant2GPoint(DefPoint2);
            
            Wrapper.AddItem(diadim);

            cvdDimension ret = new cvdDimension(diadim);
            return ret;
        }
        
        public VDrawI5.vdDimension AddDimRadial(object CenterPoint, object DefPoint2)
        {
            MiviTro.Professional.vdFigures.vdDimension raddim = new MiviTro.Professional.vdFigures.vdDimension();
            raddim.SetUnRegisterDocument(Wrapper.Document);
            raddim.setDocumentDefaults();
            raddim.dimType = VdConstDimType.dimRadial;
            // The arguments are placed crosswise: DefPoint2 fills DefPoint1, and CenterPoint fills
            // LinePosition.
            raddim.DefPoint1 = Variants.Variant2GPoint(DefPoint2);
            raddim.LinePosition = Variants.Variant2GPoint(CenterPoint);

            Wrapper.AddItem(raddim);

            cvdDimension ret = new cvdDimension(raddim);
            return ret;
        }
        
        public VDrawI5.vdPolyhatch AddPolyHatch()
        {
            // The hatch is added with no boundaries; the caller fills it through the returned
            // wrapper.
            vdPolyhatch phatch = new vdPolyhatch();
            phatch.SetUnRegisterDocument(Wrapper.Document);
            phatch.setDocumentDefaults();
            
            Wrapper.AddItem(phatch);

            cvdPolyhatch ret = new cvdPolyhatch(phatch);
            return ret;
        }

        public VDrawI5.vdViewport AddViewPort(object CenterPoint, double Width, double Height)
        {
            vdViewport vport = new vdViewport();
            vport.SetUnRegisterDocument(Wrapper.Document);
            vport.setDocumentDefaults();
            vport.Center = Variants.Variant2GPoint(CenterPoint);
            vport.Width = Width;
            vport.Height = Height;

            Wrapper.AddItem(vport);
            cvdViewport ret = new cvdViewport(vport);
            return ret;
        }

        public VDrawI5.vdDimension AddDimAngular(object AngleVertex, object FirstEndPoint, object SecondEndPoint, object LinePosition)
        {
            MiviTro.Professional.vdFigures.vdDimension angulardim = new MiviTro.Professional.vdFigures.vdDimension();
            angulardim.SetUnRegisterDocument(Wrapper.Document);
            angulardim.setDocumentDefaults();
            // Three-point angular dimension: the vertex goes in DefPoint1, the two end points in
            // DefPoint3 and DefPoint4, and DefPoint2 is left unset.
            angulardim.dimType = VdConstDimType.dimAngular3P;
            angulardim.DefPoint1 = Variants.Variant2GPoint(AngleVertex);
            angulardim.DefPoint3 = Variants.Variant2GPoint(FirstEndPoint);
            angulardim.DefPoint4 = Variants.Variant2GPoint(SecondEndPoint);
            angulardim.LinePosition = Variants.Variant2GPoint(LinePosition);

            Wrapper.AddItem(angulardim);
            cvdDimension ret = new cvdDimension(angulardim);
            return ret;
        }

        /// <summary>
        /// Removes the source first, then finds the target in the shortened list and inserts there,
        /// which puts the source just ahead of it: with [A,B,C,D], moving D before B removes D,
        /// finds B at 1, and gives [A,D,B,C].
        /// </summary>
        public bool MoveBefore(VDrawI5.vdFigure sourceObj, VDrawI5.vdFigure destObj)
        {
            int startIndex = GetItemIndex(sourceObj);
            Wrapper.RemoveAt(startIndex);
            int endIndex = GetItemIndex(destObj); //this is updated after deletion
            // A missing target puts the source back at its old index and reports false, leaving
            // the order as it was.
            if (endIndex < 0)
            {
                Wrapper.InsertAt(startIndex, sourceObj.WrapperObject);
                return false;
            }
            Wrapper.InsertAt(endIndex, sourceObj.WrapperObject);
            return true;
        }

        /// <summary>
        /// Compares native objects by reference and counts every item, deleted or not, so the
        /// result is a raw position suited to RemoveAt and InsertAt; returns -1 when the item is
        /// absent.
        /// </summary>
        private int GetItemIndex(VDrawI5.vdFigure item)
        {
            VDrawI5.vdFigure figure = item;
            int i = 0;
            foreach (vdFigure fig in Wrapper)
            {
                if (ReferenceEquals(fig, figure.WrapperObject))
                    return i;
                i++;
            }

            return -1;
        }

        /// <summary>
        /// Same remove-then-find order as MoveBefore, but inserts one past the target: with
        /// [A,B,C,D], moving A after C removes A, finds C at 1, inserts at 2, and gives [B,C,A,D].
        /// It always reports true.
        /// </summary>
        public bool MoveAfter(VDrawI5.vdFigure sourceObj, VDrawI5.vdFigure destObj)
        {
            int startIndex = GetItemIndex(sourceObj);
            Wrapper.RemoveAt(startIndex);
            int endIndex = GetItemIndex(destObj); //this is updated after deletion
            Wrapper.InsertAt(endIndex+1, sourceObj.WrapperObject);
            return true;
        }

        /// <summary>
        /// Returns an enumerator over a snapshot array of new wrappers, so later changes to the
        /// collection do not show up in a loop already running.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            int index = 0;
            // The array is sized by Count, which applies the same deleted-figure filter as the
            // loop below, so the loop fills every slot exactly.
            Array aClients = Array.CreateInstance(typeof(object), Count);
            foreach (vdFigure fig in Wrapper)
            {
                if (IgnoreDeleted && fig.Deleted)
                    continue;

                object obj = cvdFigure.Create(fig);
                aClients.SetValue(obj, index);
                index++;
            }
            return aClients.GetEnumerator();
        }
    }
}
