/*
 * Picks the DataTemplate for a parameter grid cell from the parameter's class: one selector serves
 * display, the other editing. Each template is a property set from outside, so a case whose
 * property was never set returns null.
 */
using System.Windows;
using System.Windows.Controls;
using GUIT;
using DAL;
using UIData;


namespace Designer
{
    internal class ParameterCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate RebarSpacingTemplate { get; set; }
        public DataTemplate RebarCountTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Rows that are not Parameters, such as placeholders, fall back to the default display
            // template.
            if (!(item is Parameter))
                return DefaultTemplate;

            var p = (Parameter)item;

            // Only the two rebar layout classes get a special display template; every other class
            // shows the default.
            switch (p.Class())
            {
                case ParameterType.RebarLayoutSpacing:
                    return RebarSpacingTemplate;
                case ParameterType.RebarLayoutCount:
                    return RebarCountTemplate;
                default:
                    return DefaultTemplate;
            }
        }
    }

    internal class ParameterCellEditingTemplateSelector : DataTemplateSelector
    {

        public DataTemplate TextTemplate { get; set; }
        public DataTemplate SingleSelectionTemplate { get; set; }
        public DataTemplate ExtendedSelectionTemplate { get; set; }
        public DataTemplate SectionSteelTemplate { get; set; }
        public DataTemplate RebarLayoutSpacingTemplate { get; set; }
        public DataTemplate RebarLayoutCountTemplate { get; set; }
        public DataTemplate ParaDatabaseTemplate { get; set; }
        public DataTemplate ParaDatabaseExtendedTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item gets no editing template; any other item must be a Parameter for the
            // cast to work.
            if (item == null)
            {
                return null;
            }

            var p = (Parameter)item;

            switch (p.Class())
            {
                case ParameterType.SingleSelection:
                    return SingleSelectionTemplate;
                case ParameterType.ExtendedSelection:
                    return ExtendedSelectionTemplate;
                case ParameterType.SectionSteel:
                    return SectionSteelTemplate;
                case ParameterType.RebarLayoutSpacing:
                    return RebarLayoutSpacingTemplate;
                case ParameterType.RebarLayoutCount:
                    return RebarLayoutCountTemplate;
                // Database parameters split further on IsExtended, which picks between the plain
                // and extended template.
                case ParameterType.ParaDatabase:
                    return p.IsExtended() ? ParaDatabaseExtendedTemplate : ParaDatabaseTemplate;
                default:
                    // Any class not listed here is edited as plain text.
                    return TextTemplate;
            }
        }
    }
}
