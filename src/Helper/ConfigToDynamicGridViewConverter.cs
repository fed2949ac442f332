/*
 * Builds a WPF GridView from a ColumnConfig so a list's columns can be defined through a binding.
 * Each Column becomes a GridViewColumn whose header is Header and whose cell text is bound to the
 * DataField path. Input that is not a ColumnConfig returns Binding.DoNothing, and converting back
 * throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;

namespace 스마트스토어_리뷰추출기.Helper
{
    public class ConfigToDynamicGridViewConverter : IValueConverter
    {
        public class ColumnConfig {
            public IEnumerable<Column> Columns { get; set; }
        }
        public class Column {
            public string Header { get; set; }
            public string DataField { get; set; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture){
            var config = value as ColumnConfig;
            if (config != null) {
                var gridView = new GridView();
                // Columns are added in the order the enumeration yields them; a null Columns
                // throws from this loop.
                foreach (var col in config.Columns) {
                    // binding col.DataField to a cell column
                    var dataBinding = new Binding(col.DataField);
                    // creating cell column
                    var gridViewColumn = new GridViewColumn();
                    gridViewColumn.Header = col.Header;
                    gridViewColumn.DisplayMemberBinding = dataBinding;
                    // adding cell column to gridView
                    gridView.Columns.Add(gridViewColumn);
                }
                return gridView;
            }
            // Binding.DoNothing makes WPF keep the target's current value when the input is null
            // or any other type.
            return Binding.DoNothing;
        }
       
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture){throw new NotSupportedException();}
    }
}
