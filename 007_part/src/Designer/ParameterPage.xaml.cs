/*
 * Code-behind for a page that binds to the shared DataServer.Status and shows one or two selection
 * combo boxes, depending on the current configuration. It also fills the data grid's cell editors
 * as each one is initialized. Their items come from the parameter's subparameters, from
 * SectionSteel tables or from ParaDatabase. Multi-select values are kept in Parameter.Value as a
 * comma-separated string, parsed on initialization and rewritten when selection changes. The
 * mode-steel and section-steel editors are linked through _temp, so the section editor must be
 * initialized before a mode change can repopulate it.
 */
using CommonT;
using DAL;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using UIData;
using Xceed.Wpf.Toolkit;

namespace Designer
{
    /// <summary>
    /// ParameterPage.xaml 的交互逻辑
    /// </summary>
    public partial class ParameterPage : Page
    {
        public ParameterPage()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var status = DataServer.Status;
            this.DataContext = status;
            // The callback is assigned rather than added, so this page replaces any earlier
            // handler; it is also run once here to build the initial state.
            status.ConfigurationChanged = RefreshConfig;
            RefreshConfig();
        }

        private void dataGridTextBox_Initialized(object sender, EventArgs e)
        {
            var control = (TextBox)sender;
            // Focusing and selecting all lets typing replace the whole cell text as soon as
            // editing starts.
            control.Focus();
            control.SelectAll();
        }

        private void dataGridCombBoxSingleSelection_Initialized(object sender, EventArgs e)
        {
            var control = (ComboBox)sender;
            var uds = (Parameter)control.DataContext;
            control.ItemsSource = uds.Subparameters.Select(item => item.Name).ToArray();
        }

        private void dataGridCombBoxExtendedSelection_Initialized(object sender, EventArgs e)
        {
            var control = (CheckComboBox)sender;
            var uds = (Parameter)control.DataContext;
            var names = uds.Subparameters.Select(item => item.Name).ToArray();
            control.ItemsSource = names;
            var list = control.SelectedItems;
            // Only stored names that match a subparameter are checked: with Value "A,X" and names
            // {A,B}, just A is checked.
            uds.Value.Split(',').Where(item => names.Contains(item)).ForAll(item => list.Add(item));
        }

        private void dataGridCombBoxModeSteel_Initialized(object sender, EventArgs e)
        {
            var control = (ComboBox)sender;
            var uds = (Parameter)control.DataContext;
            // The first sub value chooses which steel group list is offered.
            control.ItemsSource = SectionSteel.Group(uds.SubValues[0]);
        }

        private void dataGridCombBoxModeSteel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var control = (ComboBox)sender;
            var uds = (Parameter)control.DataContext;
            // Selection changes raised before the combo is loaded, such as while its initial value
            // is being applied, are ignored.
            if (control.IsLoaded)
            {
                var control2 = (ComboBox)_temp;
                // Refills the section-steel combo remembered in _temp with the section names of
                // the newly chosen type.
                control2.ItemsSource = SectionSteel.SectionNames((string)e.AddedItems[0]);
            }
        }

        /// <summary>
        /// The most recently initialized section-steel combo box, shared with the mode-steel
        /// selection handler.
        /// </summary>
        private object _temp;

        private void dataGridCombBoxSectionSteel_Initialized(object sender, EventArgs e)
        {
            var control = (ComboBox)sender;
            var uds = (Parameter)control.DataContext;
            _temp = control;
            var type = uds.SubValues[0];
            control.ItemsSource = SectionSteel.SectionNames(type);
        }

        private void dataGridCombBoxParaDatabase_Initialized(object sender, EventArgs e)
        {
            var control = (ComboBox)sender;
            var uds = (Parameter)control.DataContext;
            control.ItemsSource = ParaDatabase.ItemNames(uds.Type);
        }

        private void dataGridCombBoxParaDatabaseExtended_Initialized(object sender, EventArgs e)
        {
            var control = (CheckComboBox)sender;
            var uds = (Parameter)control.DataContext;
            var names = ParaDatabase.ItemNames(uds.Type);
            control.ItemsSource = names;
            var list = control.SelectedItems;
            // Same parsing as the subparameter version: stored names absent from the database list
            // are dropped from the check state.
            uds.Value.Split(',').Where(item => names.Contains(item)).ForAll(item => list.Add(item));
        }

        private void dataGridCombBoxExtended_ItemSelectionChanged(object sender, Xceed.Wpf.Toolkit.Primitives.ItemSelectionChangedEventArgs e)
        {
            var control = (CheckComboBox)sender;
            var uds = (Parameter)control.DataContext;
            // Rebuilds Value in the same comma-joined form the initializers split, so edits
            // round-trip.
            uds.Value = string.Join(",", control.SelectedItems.Cast<string>());
        }

        private void RefreshConfig()
        {
            var hidden = Visibility.Collapsed;
            var visible = Visibility.Visible;
            var visibility1 = hidden;
            var visibility2 = hidden;
            var status = DataServer.Status;
            var configuration = status.Configuration;
            // With no configuration, both labels and combo boxes stay collapsed.
            if (configuration != null)
            {
                visibility1 = visible;
                var items1 = comboBoxSel1.Items;
                items1.Clear();
                configuration.FirstSelection.ForAll(item => items1.Add(item));
                // Each refill resets the selection index to the first entry.
                status.Sel1 = 0;
                // The second selector is shown only when the configuration declares one.
                if (configuration.HasSecSelection)
                {
                    visibility2 = visible;
                    var items2 = comboBoxSel2.Items;
                    items2.Clear();
                    configuration.SecSelection.ForAll(item => items2.Add(item));
                    status.Sel2 = 0;
                }
            }
            labelSel1.Visibility = visibility1;
            comboBoxSel1.Visibility = visibility1;
            labelSel2.Visibility = visibility2;
            comboBoxSel2.Visibility = visibility2;
        }
    }
}
