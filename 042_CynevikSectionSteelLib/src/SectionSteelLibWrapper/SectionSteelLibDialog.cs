using System.Linq;
using System.Windows.Forms;
using DAL;

namespace SectionSteelLibWrapper
{
    public partial class SectionSteelLib
    {
        /// <summary>
        /// 截面库：按分类浏览钢截面；确定后选中的截面（名称后的各项数值）留在 Section、Classfication、Name
        /// </summary>
        public static void ShowDialog()
        {
            // The category list shows what Group() yields for each name, not the names themselves.
            var classfications = new[] { "热轧普通工字钢", "宽翼缘H型钢", "热轧普通槽钢", "热轧无缝钢管", "等边单角钢", "不等边单角钢", "宽翼缘T型钢", "方钢管" }
                .SelectMany(mode => mode.Group()).ToArray();
            using (var form = new Form { Text = "截面库", Width = 600, Height = 400 })
            {
                var listClass = new ListBox { Dock = DockStyle.Left, Width = 160, DataSource = classfications };
                var listName = new ListBox { Dock = DockStyle.Left, Width = 160 };
                var listValue = new ListBox { Dock = DockStyle.Fill };
                var ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // Picking a category reloads the names, and picking a name reloads the values.
                listClass.SelectedIndexChanged += (sender, e) => listName.DataSource = ((string)listClass.SelectedItem).SectionNames().ToList();
                listName.SelectedIndexChanged += (sender, e) => listValue.DataSource = listName.SelectedItem == null ? null :
                    ((string)listClass.SelectedItem).LookUp((string)listName.SelectedItem);
                // Controls are added in reverse because WinForms docks the last-added control
                // first. The button takes the bottom, listClass ends leftmost, and listValue fills
                // what remains.
                form.Controls.Add(listValue);
                form.Controls.Add(listName);
                form.Controls.Add(listClass);
                form.Controls.Add(ok);
                // On cancel or with no name chosen, nothing is stored and the previous values
                // stay.
                if (form.ShowDialog() != DialogResult.OK || listName.SelectedItem == null) return;
                Classfication = (string)listClass.SelectedItem;
                Name = (string)listName.SelectedItem;
                Section = listValue.DataSource;
            }
        }
    }
}
