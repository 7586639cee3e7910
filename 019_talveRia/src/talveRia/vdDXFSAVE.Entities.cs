/*
 * Writes the BLOCKS section and the drawing's entity records as DXF group-code/value pairs through
 * AddRecord, as one part of the vdDXFSAVE class. AddBlocks emits the model-space block, then one
 * block per non-deleted layout, each user block, each dimension's block found in dimsDict and,
 * when custom objects are not exploded on save, one vdExplode_ block per proxy figure. addentities
 * sends each figure, by GetFigureType, to a per-type writer such as AddLine or AddLeader; when
 * asked to open the ENTITIES section it also writes the paper-space viewport and entities. Owner
 * handles come from BlockHandles by block name, so the names written here must match the ones that
 * table was built with, and the vdExplode_ names must match the INSERT records written by
 * AddProxyEntity.
 */
using System;
using System.Collections;
using MiviTro.Generics;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region private methods

        /// <summary>
        /// Writes the whole BLOCKS section, from SECTION to ENDSEC. Every BLOCK record is followed
        /// by its entities and then a matching ENDBLK. Each ENDBLK, and each block that has no
        /// handle of its own, takes a fresh handle from MainDoc.CreateNewHandle. Group 330 holds
        /// the owner handle that BlockHandles returns for the block's name.
        /// </summary>
        private void AddBlocks()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "BLOCKS");

            AddRecord(0, "BLOCK");
            // The model-space block has no stored handle, so one is allocated here; each
            // CreateNewHandle call uses up a handle in the document.
            AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());

            // The handle found for "*Model_Space" is reused as the owner (330) of both the BLOCK
            // and its ENDBLK.
            string old_active = BlockHandles.FindHandleFromBlockTable("*Model_Space");


            AddRecord(330, old_active);
            AddRecord(100, "AcDbEntity");
            AddRecord(8, this.StringToDXF(ValidateTableName(MainDoc.ActiveLayer.Name)));
            AddRecord(100, "AcDbBlockBegin");
            AddRecord(2, "*Model_Space");
            AddRecord(70, "0");
            AddRecord(71, "0");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, 0.0);
            AddRecord(3, "*Model_Space");
            // No entities follow: the model-space block is written empty, and its figures go into
            // the ENTITIES section instead.
            AddRecord(1, "");



            AddRecord(0, "ENDBLK");
            AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, old_active);
            AddRecord(100, "AcDbEntity");
            // Group 67 set to 1 marks the record as belonging to paper space.
            AddRecord(67, "1");
            AddRecord(8, this.StringToDXF(ValidateTableName(MainDoc.ActiveLayer.Name)));
            AddRecord(100, "AcDbBlockEnd");

            // Numbers the extra paper-space blocks; it starts at 0, so the first extra layout
            // block is named "*Paper_Space0".
            int viewportcount = 0;               //! THERE IS MORE THAN ONE LAYOUTS
            // Counts only layouts that are written, so deleted layouts do not use up the first
            // slot.
            int layoutcount = 0;                 //! LAYOUT COUNT

            bool ActiveLayout;

            string blockname = "";


            //! CREATING LAYOUT.
            foreach (MiviTro.Professional.vdPrimaries.vdLayout item in MainDoc.LayOuts)
            {
                // Deleted layouts are skipped before any counting, so they never get a block name.
                if (item.Deleted)
                    continue;

                // With version 14 only the first non-deleted layout is written, and the loop stops
                // there.
                if((this.version == 14) && (layoutcount == 1))
                {
                    break;
                }

                ActiveLayout = false;
                // Naming trace when model space is active and there are three live layouts: the
                // first becomes "*Paper_Space" and is left empty, the second "*Paper_Space0" and
                // the third "*Paper_Space1". The last two carry their viewport and entities.
                if (MainDoc.ActiveLayOut.Name.ToLower() == "model")
                {
                    if (layoutcount == 0)
                    {
                        // This block is left empty here because addentities, when model is active,
                        // writes the viewport and entities of LayOuts[0] into the ENTITIES section
                        // under "*Paper_Space".
                        blockname = "*Paper_Space";
                    }
                    else
                    {
                        blockname = "*Paper_Space" + viewportcount.ToString();
                        ActiveLayout = true;
                    }
                }
                else
                {
                    if (this.version == 14)
                    {
                        // With version 14 the single layout written always takes the name
                        // "*Paper_Space", whatever its own name is.
                        blockname = "*Paper_Space";
                    }
                    else if (item.Name == MainDoc.ActiveLayOut.Name)
                    {
                        // The active paper layout takes "*Paper_Space" and stays empty here, since
                        // addentities writes the active layout's viewport and entities into the
                        // ENTITIES section.
                        blockname = "*Paper_Space";
                    }
                    else
                    {
                        blockname = "*Paper_Space" + viewportcount.ToString();
                        ActiveLayout = true;
                    }
                }

                // Counted before the records are written, so the test on layoutcount == 0 only
                // matches the first layout written.
                layoutcount++;
                AddRecord(0, "BLOCK");
                AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());

                // old_active is reassigned so that this layout's BLOCK, its content and its ENDBLK
                // all name the handle of this block as owner.
                old_active = BlockHandles.FindHandleFromBlockTable(blockname);

                AddRecord(330, old_active);
                AddRecord(100, "AcDbEntity");
                AddRecord(8, this.StringToDXF(ValidateTableName(MainDoc.ActiveLayer.Name)));
                AddRecord(100, "AcDbBlockBegin");
                AddRecord(2, blockname);
                AddRecord(70, "0");
                AddRecord(71, "0");
                AddRecord(10, 0.0);
                AddRecord(20, 0.0);
                AddRecord(30, 0.0);
                AddRecord(3, blockname);
                AddRecord(1, "");
                if (ActiveLayout)
                {
                    // Viewport numbers passed here start at 1 (viewportcount + 1), because number
                    // 0 is used by addentities for the main "*Paper_Space" viewport.
                    AddViewport(item, blockname, viewportcount + 1, old_active);
                    // The true argument marks these entities as paper-space ones.
                    addblkentities(item.Entities, old_active, true);
                    viewportcount++;
                }

                AddRecord(0, "ENDBLK");
                AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, old_active);
                AddRecord(100, "AcDbEntity");
                AddRecord(67, "1");
                AddRecord(8, this.StringToDXF(MainDoc.ActiveLayer.Name));
                AddRecord(100, "AcDbBlockEnd");
            }


            foreach (MiviTro.Professional.vdPrimaries.vdBlock blk in MainDoc.Blocks)
            {
                if (blk.Deleted)
                    continue;
                // Moves the progress meter once per written block.
                MainDoc.MeterProgress.Progress();
                AddRecord(0, "BLOCK");
                AddRecord(5, blk.Handle.ToStringValue());
                old_active = BlockHandles.FindHandleFromBlockTable(blk.Name);
                AddRecord(330, old_active);
                AddRecord(100, "AcDbEntity");
                // User blocks are always written on layer "0", not on the active layer.
                AddRecord(8, "0");
                AddRecord(100, "AcDbBlockBegin");
                AddRecord(2, ValidateTableName(blk.Name));
                // Only one flag value is written: 4 for an external reference, 2 for a block
                // holding attribute definitions, and 0 otherwise. An xref that also holds
                // attribute definitions therefore gets 4.
                if (blk.IsXref)
                    AddRecord(70, "4");
                else if (blk.Contains(typeof(MiviTro.Professional.vdFigures.vdAttribDef)))
                    AddRecord(70, "2");
                else
                    AddRecord(70, "0");
                // Group 71 is 1 only for an xref that is unloaded; every other block gets 0.
                if (blk.IsXref && blk.IsXrefUnloaded)
                    AddRecord(71, "1");
                else
                    AddRecord(71, "0");
                // The block origin is written as its base point, unlike the layout and dimension
                // blocks, which use 0,0,0.
                MiviTro.Geometry.gPoint pt = blk.Origin;
                AddRecord(10, pt.x);
                AddRecord(20, pt.y);
                AddRecord(30, pt.z);
                AddRecord(3, blk.Name);
                // An xref block writes its path in group 1 and none of its entities. Other blocks
                // write an empty path and then their entities.
                if (blk.IsXref)
                {
                    AddRecord(1, blk.ExternalReferencePath);
                }
                else
                {
                    AddRecord(1, "");
                    addblkentities(blk.Entities, old_active, false);
                }

                AddRecord(0, "ENDBLK");
                AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, old_active);
                AddRecord(100, "AcDbEntity");
                AddRecord(8, "0");
                AddRecord(100, "AcDbBlockEnd");
            }

            // blk2 and res are reused on every pass of the dimension loop.
            MiviTro.Professional.vdPrimaries.vdBlock blk2;
            bool res;
            // Only dimensions that map to a non-null block in dimsDict get a block. Dimensions
            // missing from it, or deleted ones, are passed over without any record.
            foreach (MiviTro.Professional.vdFigures.vdDimension dim2 in this.dims)
            {
                if (dim2.Deleted)
                    continue;

                blk2 = null;
                res = this.dimsDict.TryGetValue(dim2, out blk2);
                if (res && blk2 != null)
                {
                    AddRecord(0, "BLOCK");
                    AddRecord(5, blk2.Handle.ToStringValue());
                    old_active = BlockHandles.FindHandleFromBlockTable(blk2.Name);
                    AddRecord(330, old_active);
                    AddRecord(100, "AcDbEntity");
                    AddRecord(8, "0");
                    AddRecord(100, "AcDbBlockBegin");
                    AddRecord(2, blk2.Name);
                    // Flag 1 marks the dimension block as anonymous.
                    AddRecord(70, "1");
                    AddRecord(71, "0");
                    // The base point is written as the string "0.0", not as a double, unlike the
                    // user blocks above.
                    AddRecord(10, "0.0");
                    AddRecord(20, "0.0");
                    AddRecord(30, "0.0");
                    AddRecord(3, blk2.Name);
                    AddRecord(1, "");
                    addblkentities(blk2.Entities, old_active, false);

                    AddRecord(0, "ENDBLK");
                    AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    AddRecord(330, old_active);
                    AddRecord(100, "AcDbEntity");
                    AddRecord(8, "0");
                    AddRecord(100, "AcDbBlockEnd");
                }
            }


            //!CREATING THE EXPLODED ENTITIES OF THE CUSTOMOBJECTS.
            string ExpBlockName = "";

            // When custom objects are exploded on save, AddProxyEntity writes their pieces inline
            // in the ENTITIES section, so these holder blocks are only needed when that option is
            // off.
            if (!MainDoc.ExplodeCustomObjectsOnSave)
            {
                foreach (DictionaryEntry entry in this.Handlelist)
                {
                    // Only Handlelist values that are proxy figures and also vdFigure instances
                    // are exploded here.
                    if (entry.Value is MiviTro.Serialize.IvdProxyFigure)
                    {
                        MiviTro.Professional.vdPrimaries.vdFigure fig = entry.Value as MiviTro.Professional.vdPrimaries.vdFigure;
                        if (fig != null)
                        {
                            // Explode can return null or an empty set; in both cases no block is
                            // written. This matches AddProxyEntity, which writes an INSERT only
                            // when Count > 0.
                            MiviTro.Professional.vdCollections.vdEntities exps = fig.Explode();
                            if (exps != null)
                            {
                                if (exps.Count >= 1)
                                {
                                    AddRecord(0, "BLOCK");
                                    string exphand = new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
                                    AddRecord(5, exphand);
                                    // The name is built from the figure handle, e.g. handle 1A
                                    // gives "vdExplode_1A". AddProxyEntity builds the same string
                                    // for its INSERT's group 2, so the two formats must stay the
                                    // same.
                                    ExpBlockName = "vdExplode_" + fig.Handle.ToStringValue();
                                    // The owner handle is looked up by the generated name, so
                                    // BlockHandles must already hold an entry for each vdExplode_
                                    // name.
                                    string HandlePtr = BlockHandles.FindHandleFromBlockTable(ExpBlockName);
                                    AddRecord(330, HandlePtr);
                                    AddRecord(100, "AcDbEntity");
                                    AddRecord(8, "0");
                                    AddRecord(100, "AcDbBlockBegin");
                                    AddRecord(2, ExpBlockName);
                                    AddRecord(70, "0");
                                    AddRecord(71, "0");
                                    // Base point 0,0,0 matches the INSERT point that
                                    // AddProxyEntity writes, so the exploded pieces keep their own
                                    // coordinates.
                                    AddRecord(10, "0.0");
                                    AddRecord(20, "0.0");
                                    AddRecord(30, "0.0");
                                    AddRecord(3, ExpBlockName);
                                    AddRecord(1, "");
                                    addblkentities(exps, HandlePtr, false);
                                    AddRecord(0, "ENDBLK");
                                    AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                                    AddRecord(330, HandlePtr);
                                    AddRecord(100, "AcDbEntity");
                                    AddRecord(8, "0");
                                    AddRecord(100, "AcDbBlockEnd");
                                }
                            }
                        }
                    }
                }
            }
            //! END OF CREATING THE EXPLODED ENTITIES OF THE CUSTOMOBJECTS.

            AddRecord(0, "ENDSEC");

        }

        /// <summary>
        /// Closes the section that is open at the time of the call with a bare ENDSEC record.
        /// </summary>
        private void EndTables()
        {
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Writes every non-deleted figure in FromWhere through its per-type writer, passing owner
        /// and add67 along unchanged. With AddInitial true it also opens and closes the ENTITIES
        /// section and appends the paper-space content. AddProxyEntity calls it with AddInitial
        /// false, so exploded pieces go into the section that is already open.
        /// </summary>
        private void addentities(MiviTro.Professional.vdCollections.vdEntities FromWhere, string owner, bool add67, bool AddInitial)
        {
            // Viewport numbering in this pass starts at 1 and goes up once for each viewport
            // figure met.
            int viewportcount = 1;

            figuretype type;

            if (AddInitial)
            {
                AddRecord(0, "SECTION");
                AddRecord(2, "ENTITIES");
            }

            foreach (MiviTro.Professional.vdPrimaries.vdFigure ret in FromWhere)
            {
                if (ret.Deleted)
                    continue;
                MainDoc.MeterProgress.Progress();
                // The figure type decides the writer. A type with no case in the switch writes
                // nothing.
                type = GetFigureType(ret);

                switch (type)
                {
                    case figuretype.line:
                        AddLine(ret, owner, add67);
                        break;
                    case figuretype.circle:
                        AddCircle(ret, owner, add67);
                        break;
                    case figuretype.arc:
                        AddArc(ret, owner, add67);
                        break;
                    case figuretype.ellipse:
                        AddEllipse(ret, owner, add67);
                        break;
                    case figuretype.polyline:
                        AddPolyline(ret, owner, add67);
                        break;
                    case figuretype.polyface:
                        AddPolyface(ret, owner, add67);
                        break;
                    case figuretype.text:
                        AddText(ret, owner, add67);
                        break;
                    case figuretype.Mtext:
                        AddMText(ret, owner, add67, "");
                        break;
                    case figuretype.dimension:
                        AddDimension(ret, owner, add67);
                        break;
                    case figuretype.insert:
                        AddInsert(ret, owner, add67);
                        break;
                    case figuretype.multiline:
                        AddMultiline(ret, owner, add67);
                        break;
                    case figuretype.polyhatch:
                        AddPolyhatch(ret, owner, add67);
                        break;
                    case figuretype.image:
                        AddImage(ret, owner, add67);
                        break;
                    case figuretype.rect:
                        AddRect(ret, owner, add67);
                        break;
                    case figuretype.attrib:
                        // Attributes and attribute definitions both go through AddAttrib.
                        AddAttrib(ret, owner, add67);
                        break;
                    case figuretype.attdef:
                        AddAttrib(ret, owner, add67);
                        break;						
                    case figuretype.point:
                        AddPoint(ret, owner, add67);
                        break;
                    case figuretype.vd3dface:
                        Add3DFace(ret, owner, add67);
                        break;
                    case figuretype.Infinity:
                        AddInfinity(ret, owner, add67);
                        break;
                    case figuretype.Leader:
                        AddLeader(ret, owner, add67);
                        break;
                    case figuretype.viewport:
                        AddEntityViewport(ret, owner, viewportcount, add67);
                        viewportcount++;
                        break;

                    case figuretype.Proxy:
                        // Proxy and unknown figures are both handed to AddProxyEntity. That method
                        // either inlines their exploded pieces or writes an INSERT of their
                        // vdExplode_ block.
                        AddProxyEntity(ret, owner, viewportcount, add67);
                        break;

                    case figuretype.unknown:
                        AddProxyEntity(ret, owner, viewportcount, add67);
                        break;


                }
            }

            if (AddInitial)
            {
                // Picks the layout whose paper space goes into the ENTITIES section: the active
                // layout, or LayOuts[0] when model space is active. This is the same layout that
                // AddBlocks left as an empty "*Paper_Space" block.
                MiviTro.Professional.vdPrimaries.vdLayout lay;

                lay = MainDoc.ActiveLayOut;
                if (lay.Name.ToLower() == "model")
                {
                    lay = MainDoc.LayOuts[0];

                }
                string blockname = "*Paper_Space";
                string old_active = BlockHandles.FindHandleFromBlockTable(blockname);

                AddSections(owner);
                // Viewport number 0 is kept for this main paper-space viewport; numbers 1 and up
                // are used by AddBlocks and by the loop above.
                this.AddViewport(lay, blockname, 0, old_active);

                // The true argument marks these records with the paper-space flag (67).
                addblkentities(lay.Entities, old_active, true);

                AddRecord(0, "ENDSEC");
            }
        }

        private void AddSections(string owner)
        {
            //!SECTIONS.
        }

        /// <summary>
        /// Writes a proxy figure as its exploded pieces. When ExplodeCustomObjectsOnSave is on, the
        /// pieces are inlined through a nested addentities call. Otherwise an INSERT of the
        /// vdExplode_ block made in AddBlocks is written, followed by a SEQEND. A figure that
        /// explodes to null or to nothing writes no records.
        /// </summary>
        private void AddProxyEntity(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, int viewportcount, bool add67)
        {
            MiviTro.Professional.vdCollections.vdEntities exps = entity.Explode();
            if (exps != null)
            {
                if (exps.Count > 0)
                {
                    if (MainDoc.ExplodeCustomObjectsOnSave)
                    {
                        // Passing false keeps the nested call from opening a second ENTITIES
                        // section.
                        this.addentities(exps, owner, add67, false);
                    }
                    else
                    {
                        MiviTro.Geometry.Vector extrdir = new MiviTro.Geometry.Vector();
                        MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
                        m.ApplyWCS2ECS(extrdir);

                        AddRecord(0, "INSERT");
                        this.addcommonproperties(entity, owner, "AcDbBlockReference", add67, "");
                        // Must match the name AddBlocks gives the holder block, "vdExplode_" plus
                        // the figure handle.
                        string name = "vdExplode_" + entity.Handle.ToStringValue();
                        AddRecord(2, name);

                        // Inserted at the origin, matching the block's 0,0,0 base point, so the
                        // pieces land at their own coordinates.
                        AddRecord(10, "0.0");
                        AddRecord(20, "0.0");
                        AddRecord(30, "0.0");

                        if (entity.XProperties.Count != 0)
                        {
                            this.Addxproperties(entity);
                        }

                        if (entity.URL != "" || entity.ToolTip != "")
                        {
                            AddURLTool(entity);
                        }

                        if (entity.Label != "" || !entity.PenWidth.Equals(0.0))
                        {
                            AddVDEXTRAPARAM(entity, owner, add67);
                        }
                        //! SEQEND
                        AddRecord(0, "SEQEND");
                        AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                        // The SEQEND names the proxy figure's handle as its owner in group 330.
                        AddRecord(330, entity.Handle.ToStringValue());
                        AddRecord(100, "AcDbEntity");
                        AddRecord(8, this.StringToDXF(entity.Layer.Name));
                    }
                }
            }


        }

        /// <summary>
        /// Writes a LEADER record followed by its vertex list. When the leader has an MText, it
        /// also writes a handle link to that MText and then the MText itself as the next entity.
        /// Leaders whose figure is not a vdLeader are skipped without any record.
        /// </summary>
        private void AddLeader(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdLeader Leader = entity as MiviTro.Professional.vdFigures.vdLeader;
            if (Leader == null)
                return;
            AddRecord(0, "LEADER");
            this.addcommonproperties(Leader, owner, "AcDbLeader", add67, "");

            AddRecord(3, Leader.Style.Name);


            // The arrowhead flag is 1 only for the WithArrowHead and WithHookLine types.
            if ((Leader.LeaderType == MiviTro.Professional.vdFigures.vdLeader.DimLeaderType.WithArrowHead) || (Leader.LeaderType == MiviTro.Professional.vdFigures.vdLeader.DimLeaderType.WithHookLine))
                AddRecord(71, "1");  //ARROWHEAD FLAG
            else
                AddRecord(71, "0");  //ARROWHEAD FLAG

            // The two hookline types write 72 as 1 and leave out group 75. The other types write
            // 72 as 0 and add 75 as 1.
            if ((Leader.LeaderType == MiviTro.Professional.vdFigures.vdLeader.DimLeaderType.WithHookLine) || (Leader.LeaderType == MiviTro.Professional.vdFigures.vdLeader.DimLeaderType.Hookline))
            {
                AddRecord(72, "1");
                AddRecord(73, "0");
                AddRecord(74, "0");
            }
            else
            {
                AddRecord(72, "0");
                AddRecord(73, "0");
                AddRecord(74, "0");
                AddRecord(75, "1");
            }

            // Text height and box width come from the attached MText; without one, both are
            // written as "0.0".
            if (Leader.LeaderMText != null)
            {
                AddRecord(40, Leader.LeaderMText.Height);
                AddRecord(41, Leader.LeaderMText.BoxWidth);
            }
            else
            {
                AddRecord(40, "0.0");
                AddRecord(41, "0.0");
            }
            // Only the last vertex is changed and one vertex may be added, so the written path
            // differs from VertexList at its end.
            MiviTro.Geometry.Vertexes verts = new MiviTro.Geometry.Vertexes(Leader.VertexList);
            // Trace: last vertex (10,5), TextOffset 1, text above, ArrowSize 2.5, ScaleOverall 1.
            // The vertex moves to (9,4), and then WithArrowHead or WithNoArrowHead adds a vertex
            // 2.5 away at angle 0. The hookline types instead move x on to 11.5.
            verts.Last().x -= Leader.TextOffset;

            if (Leader.TextIsAbove == MiviTro.Professional.Constants.VdConstDimTextVerJust.above)
                verts.Last().y -= Leader.TextOffset;


            if (Leader.LeaderType == MiviTro.Professional.vdFigures.vdLeader.DimLeaderType.WithArrowHead || Leader.LeaderType == MiviTro.Professional.vdFigures.vdLeader.DimLeaderType.WithNoArrowHead)
                verts.Add(new MiviTro.Geometry.Vertex(verts.Last().Polar(0, Leader.ArrowSize * Leader.ScaleOverall)));
            else
                verts.Last().x += Leader.ArrowSize * Leader.ScaleOverall;


            // The vertex count has to come after every change to verts, because group 76 must
            // equal the number of 10/20/30 triples that follow.
            AddRecord(76, verts.Count.ToString());
            foreach (MiviTro.Geometry.Vertex v in verts)
            {
                AddRecord(10, v.x);
                AddRecord(20, v.y);
                AddRecord(30, v.z);
            }

            MiviTro.Geometry.Vector extrdir = Leader.ExtrusionVector;
            // The extrusion is written only when it differs from the default 0,0,1.
            if (!extrdir.x.Equals(0.0) || !extrdir.y.Equals(0.0) || !extrdir.z.Equals(1.0))
            {
                AddRecord(210, extrdir.x);
                AddRecord(220, extrdir.y);
                AddRecord(230, extrdir.z);
            }
            MiviTro.Geometry.Vector HorizDir = Leader.HorizontalDirection;
            // The horizontal direction is written only when it is not 1,0,0.
            if (!HorizDir.AreEqual(new MiviTro.Geometry.Vector(1, 0, 0)))
            {
                AddRecord(211, HorizDir.x);
                AddRecord(221, HorizDir.y);
                AddRecord(231, HorizDir.z);
            }
            if (Leader.LeaderMText != null)
            {
                // Group 340 links the leader to its MText by handle.
                AddRecord(340, Leader.LeaderMText.Handle.ToStringValue());


                if (entity.XProperties.Count != 0)
                    Addxproperties(entity);
                if (entity.URL != "" || entity.ToolTip != "")
                    AddURLTool(entity);
                // All of the leader's own extra data is written before AddMText starts a new
                // entity with group 0. Anything written after that call would belong to the MText.
                AddOvewriteLeaderValues(Leader);
                if (entity.Label != "" || !entity.PenWidth.Equals(0.0))
                    AddVDEXTRAPARAM(entity, owner, add67);

                // The leader's handle is passed to AddMText, and the MText handle is recorded in
                // LeaderMtextHandles after it is written.
                AddMText(Leader.LeaderMText, owner, add67, Leader.Handle.ToStringValue());
                this.LeaderMtextHandles.AddItem(Leader.LeaderMText.Handle.ToStringValue());
            }
            else
            {
                if (entity.XProperties.Count != 0)
                    Addxproperties(entity);
                if (entity.URL != "" || entity.ToolTip != "")
                    AddURLTool(entity);
                AddOvewriteLeaderValues(Leader);
                if (entity.Label != "" || !entity.PenWidth.Equals(0.0))
                    AddVDEXTRAPARAM(entity, owner, add67);

            }

        }

        /// <summary>
        /// Writes a RAY when the infinity type is vdRay and an XLINE for any other type. Both use
        /// the base point (10/20/30) and the direction vector (11/21/31).
        /// </summary>
        private void AddInfinity(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdInfinityLine InfinityFigure = entity as MiviTro.Professional.vdFigures.vdInfinityLine;
            bool isRay = InfinityFigure.InfinityType == MiviTro.Professional.vdFigures.vdInfinityLine.InfinityTypes.vdRay;
            if (isRay)
            {
                AddRecord(0, "RAY");
                this.addcommonproperties(InfinityFigure, owner, "AcDbRay", add67, "");
            }
            else
            {
                AddRecord(0, "XLINE");
                this.addcommonproperties(InfinityFigure, owner, "AcDbXline", add67, "");
            }

            MiviTro.Geometry.gPoint point = InfinityFigure.BasePoint;
            AddRecord(10, point.x);
            AddRecord(20, point.y);
            AddRecord(30, point.z);

            MiviTro.Geometry.Vector dir = InfinityFigure.Direction;
            AddRecord(11, dir.x);
            AddRecord(21, dir.y);
            AddRecord(31, dir.z);

            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || !entity.PenWidth.Equals(0.0))
                AddVDEXTRAPARAM(entity, owner, add67);

        }

        /// <summary>
        /// Writes a LINE with both end points taken straight from the figure, with no coordinate
        /// transform. Thickness and extrusion are written only when they differ from 0 and 0,0,1.
        /// </summary>
        private void AddLine(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdLine line = entity as MiviTro.Professional.vdFigures.vdLine;
            AddRecord(0, "LINE");
            this.addcommonproperties(line, owner, "AcDbLine", add67, "");

            if (!line.Thickness.Equals(0.0))
                AddRecord(39, line.Thickness);


            MiviTro.Geometry.gPoint pt;

            //! START POINT
            pt = line.StartPoint;
            AddRecord(10, pt.x);
            AddRecord(20, pt.y);
            AddRecord(30, pt.z);

            //! END PONT
            pt = line.EndPoint;
            AddRecord(11, pt.x);
            AddRecord(21, pt.y);
            AddRecord(31, pt.z);



            MiviTro.Geometry.Vector extrdir = line.ExtrusionVector;
            if ((!extrdir.x.Equals(0.0)) || (!extrdir.y.Equals(0.0)) || (!extrdir.z.Equals(1.0)))
            {
                AddRecord(210, extrdir.x);
                AddRecord(220, extrdir.y);
                AddRecord(230, extrdir.z);
            }

            // The same order is kept by each writer in this file: extended properties, then
            // URL/tooltip, then the extra parameters, each written only when it holds data.
            if (entity.XProperties.Count != 0)
            {
                this.Addxproperties(entity);
            }

            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }

            if (entity.Label != "" || !entity.PenWidth.Equals(0.0))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes a CIRCLE whose center is changed from world coordinates into the system set by
        /// its extrusion vector before it is written.
        /// </summary>
        private void AddCircle(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdCircle circ = entity as MiviTro.Professional.vdFigures.vdCircle;
            AddRecord(0, "CIRCLE");
            this.addcommonproperties(entity, owner, "AcDbCircle", add67, "");

            if (!circ.Thickness.Equals(0.0))
                AddRecord(39, circ.Thickness);


            MiviTro.Geometry.gPoint cent = circ.Center;
            MiviTro.Geometry.Vector normal = circ.ExtrusionVector;

            // The matrix starts new and is then set from the extrusion normal, so Transform maps
            // the world center into that normal's coordinate system.
            MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
            m.ApplyWCS2ECS(normal);
            cent = m.Transform(cent);

            AddRecord(10, cent.x);
            AddRecord(20, cent.y);
            AddRecord(30, cent.z);
            AddRecord(40, circ.Radius);

            if ((!normal.x.Equals(0.0)) || (!normal.y.Equals(0.0)) || (!normal.z.Equals(1.0)))
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }

            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            // Extra parameters are written only when HatchProperties exists and the fill is
            // enabled or there is a label or pen width. With no HatchProperties, a label or pen
            // width alone writes nothing.
            if (circ.HatchProperties != null)
            {
                if (circ.HatchProperties.FillMode != MiviTro.Professional.Constants.VdConstFill.vdFillModeDisable || entity.Label != "" || !entity.PenWidth.Equals(0.0))
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes an ARC the same way as a circle: center moved from world coordinates to the
        /// extrusion system, radius, optional normal. It adds the AcDbArc subclass and both angles.
        /// </summary>
        private void AddArc(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdArc arc = entity as MiviTro.Professional.vdFigures.vdArc;
            AddRecord(0, "ARC");
            this.addcommonproperties(arc, owner, "AcDbCircle", add67, "");

            if (!arc.Thickness.Equals(0.0))
                AddRecord(39, arc.Thickness);

            MiviTro.Geometry.gPoint cent = arc.Center;
            MiviTro.Geometry.Vector normal = arc.ExtrusionVector;
            MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
            m.ApplyWCS2ECS(normal);
            cent = m.Transform(cent);

            AddRecord(10, cent.x);
            AddRecord(20, cent.y);
            AddRecord(30, cent.z);
            AddRecord(40, arc.Radius);

            if ((!normal.x.Equals(0.0)) || (!normal.y.Equals(0.0)) || (!normal.z.Equals(1.0)))
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }

            // The arc angles must follow the AcDbArc marker, after the circle data written under
            // AcDbCircle.
            AddRecord(100, "AcDbArc");
            // Angles are held in radians and written in degrees, e.g. π/2 gives 90 and 3π/2 gives
            // 270.
            double startangle = arc.StartAngle * 180 / Math.PI;
            double endangle = arc.EndAngle * 180 / Math.PI;
            AddRecord(50, startangle);
            AddRecord(51, endangle);
           
            if (entity.XProperties.Count != 0)
            {
                this.Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            if (arc.HatchProperties != null)
            {
                if (arc.HatchProperties.FillMode != MiviTro.Professional.Constants.VdConstFill.vdFillModeDisable || entity.Label != "" || !entity.PenWidth.Equals(0.0))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }

        }

        #endregion


    }
}
