using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.GridSearch
{
    /// <summary>
    /// Builds a grid of parameter sets: the user lists values for some parameters (separated by
    /// ';'), and every combination of them becomes one parameter set; other parameters keep their
    /// defaults.
    /// </summary>
    public class GenerateGridForm : Form
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
        private Type elementType;

        public List<object> Objects { get; } = new List<object>();

        public GenerateGridForm()
        {
            Text = Translator.Tr("Generate grid");
            Width = 480;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            grid.Columns.Add("Parameter", Translator.Tr("Parameter"));
            grid.Columns.Add("Values", Translator.Tr("Values (separated by ';')"));
            grid.Columns[0].ReadOnly = true;
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            var ok = new Button { Text = Translator.Tr("&OK"), Dock = DockStyle.Bottom };
            ok.Click += (s, e) => Accept();
            Controls.Add(grid);
            Controls.Add(ok);
        }

        public void InitControls(Type type, List<string> columns)
        {
            elementType = type;
            var sample = (BaseParameter)Activator.CreateInstance(type);
            foreach (var property in sample.GetParameterProperties().Where(p => columns.Contains(p.Name) && !p.Readonly && !p.IgnoreExporting))
                grid.Rows.Add(property.Name, "");
        }

        private void Accept()
        {
            var axes = new List<Tuple<string, List<object>>>();
            try
            {
                var sample = (BaseParameter)Activator.CreateInstance(elementType);
                foreach (DataGridViewRow row in grid.Rows)
                {
                    var text = row.Cells[1].Value as string;
                    if (string.IsNullOrWhiteSpace(text))
                        continue;
                    var name = (string)row.Cells[0].Value;
                    var type = sample.GetParameterType(name);
                    var converter = TypeDescriptor.GetConverter(type);
                    var values = text.Split(';').Select(v => v.Trim()).Where(v => v.Length > 0)
                        .Select(v => converter.ConvertFromString(null, CultureInfo.InvariantCulture, v)).ToList();
                    axes.Add(Tuple.Create(name, values));
                }
            }
            catch (Exception ex)
            {
                ZENLEVIO.Forms.MessageBox.Show(Text, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Objects.Clear();
            IEnumerable<List<object>> combinations = new[] { new List<object>() };
            foreach (var axis in axes)
                combinations = combinations.SelectMany(c => axis.Item2.Select(v => new List<object>(c) { v }));
            foreach (var combination in combinations)
            {
                var instance = (BaseParameter)Activator.CreateInstance(elementType);
                for (int i = 0; i < axes.Count; i++)
                    instance.SetValue(axes[i].Item1, combination[i]);
                Objects.Add(instance);
            }

            DialogResult = DialogResult.OK;
        }
    }
}
