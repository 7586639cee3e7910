/*
 * Hosts the property grid in a shown form and selects a circle into it. It then searches every
 * item of the inner WinForms PropertyGrid for the Radius row, and checks that SelectedObject
 * returns the circle inside an object array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using Xunit;

namespace Controls.Tests
{
    public class PropertyGridTests
    {
        /// <summary>
        /// Yields an item and then all of its descendants, depth first, so Single can search the
        /// whole tree.
        /// </summary>
        static IEnumerable<GridItem> Items(GridItem item)
        {
            yield return item;
            foreach (GridItem child in item.GridItems)
                foreach (GridItem inner in Items(child))
                    yield return inner;
        }

        // The property grid shows the properties of the object selected into it.
        [Fact]
        public void ShowsSelectedObjectsProperties()
        {
            using (var form = new Form())
            using (var grid = new vdPropertyGrid.vdPropertyGrid())
            {
                grid.Dock = DockStyle.Fill;
                form.Controls.Add(grid);
                form.Show();
                var circle = new vdCircle { Center = new gPoint(1, 2), Radius = 2.5 };
                grid.SelectedObject = circle;

                var pg = grid.Controls.OfType<PropertyGrid>().Single();
                GridItem root = pg.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                var radius = Items(root).Single(i => i.GridItemType == GridItemType.Property && i.Label == "Radius");
                Assert.Equal(2.5, radius.Value);
                Assert.Same(circle, ((object[])grid.SelectedObject).Single());
            }
        }
    }
}
