/*
 * Drives the person-related forms end to end: entering a new ID, changing an ID, printing one
 * person's items, printing a grid, exporting persons to CSV, and disposing a dialog opened from
 * the main window. Each test seeds the shared static data sets through TwoPersons and shows a real
 * form. It sets the form's controls by name through Field, presses buttons with Click, and then
 * checks both the form's results and the data saved to disk. The "static data" collection keeps
 * these tests from running in parallel with other collections that touch the same statics, and
 * Dispose removes the directory NewMachine returned.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using fensaRex.ShokiShuuchuuJissekiKanri.Kiroku;
using Xunit;
using static fensaRex.ShokiShuuchuuJissekiKanri.Tests.FormDriver;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// Issue 6: new ID, ID change, person print and person CSV.
    /// </summary>
    [Collection("static data")]
    public class PersonFormsTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each Fact, so every test gets its own directory
        /// here.
        /// </summary>
        readonly string dir = NewMachine();

        public void Dispose()
        {
            // The delete is recursive so the data files saved beneath the directory are removed
            // with it.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// These are full IDs: the terminal code, a hyphen and a six-digit serial. The forms expand
        /// a typed serial such as "1" into this form.
        /// </summary>
        const string A = "13101012-000001";
        const string B = "13101012-000002";

        /// <summary>Two persons with an age (item 12) and a team record, saved.</summary>
        void TwoPersons()
        {
            // The area ID is set before saving because the file is later loaded back under
            // 13101012.
            SettingDataSet.AreaID = "13101012";
            var m = JissekiDataSet.Master;
            m.Jisseki.AddJissekiRow(A, 12, 0, "80");
            m.Jisseki.AddJissekiRow(A, 22, 0, "2024/05/01");
            m.Jisseki.AddJissekiRow(B, 12, 0, "75");
            // A team row whose ID ends in チーム; the CSV test checks that no exported line contains
            // it.
            m.Jisseki.AddJissekiRow("13101012-チーム", 4001, 2024, "1000");
            m.MonsinJisseki.AddMonsinJissekiRow(A, 80, 0, 1, "1");
            // Builds the person table from the value rows, because A and B are otherwise known
            // only through Jisseki. AcceptChanges then marks every row unchanged before the save.
            m.Taishousha.Merge(JissekiDataSet.GetTaishoushaMaster(m.Jisseki));
            m.AcceptChanges();
            JissekiDataSet.SaveJisseki();
        }

        [Fact]
        public void NewIDToldApartFromAnExistingOne()
        {
            TwoPersons();
            using (var form = new NewIDForm())
            {
                form.Show();
                // Serial 1 expands to A, which already has rows, so the form reports an existing
                // ID.
                Field<TaishoushaIDTextBox>(form, "taishoushaIDTextBox1").Text = "1";
                Click(form, "okButton");
                Assert.Equal(A, form.TaishoushaID);
                Assert.False(form.IsNewTaishoushaID);

                // The same form instance is pressed again: serial 3 has no rows, so it is reported
                // as new with its expanded ID.
                Field<TaishoushaIDTextBox>(form, "taishoushaIDTextBox1").Text = "3";
                Click(form, "okButton");
                Assert.Equal("13101012-000003", form.TaishoushaID);
                Assert.True(form.IsNewTaishoushaID);
            }
        }

        [Fact]
        public void ChangeIDMovesEveryRowAndRefusesAUsedOne()
        {
            TwoPersons();
            var m = JissekiDataSet.Master;
            using (var form = new ChangeIDForm(A))
            {
                form.Show();
                var box = Field<TaishoushaIDTextBox>(form, "taishoushaIDTextBox1");
                box.Text = "2";
                // Serial 2 expands to B, which is in use, so the change is refused with a message
                // naming the full ID. An empty box gives a different message. After both refusals
                // A still holds its two value rows.
                Assert.Equal(new[] { "対象者ID（" + B + "）は既に使われています。" }, Run(() => Click(form, "okButton")));
                box.Text = "";
                Assert.Equal(new[] { "対象者IDを正しく入力してください。" }, Run(() => Click(form, "okButton")));
                Assert.Equal(2, m.Jisseki.Count(x => x.TaishoushaID == A));

                box.Text = "9";
                // Serial 9 is free, so no message appears and the dialog closes with OK. The
                // rename then shows in the value rows, the person table and the questionnaire rows
                // alike.
                Assert.Empty(Run(() => Click(form, "okButton")));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            const string C = "13101012-000009";
            Assert.DoesNotContain(m.Jisseki, x => x.TaishoushaID == A);
            Assert.DoesNotContain(m.Taishousha, x => x.TaishoushaID == A);
            Assert.Equal(C, m.MonsinJisseki.Single().TaishoushaID);
            Assert.NotNull(m.Taishousha.FindByTaishoushaID(C));

            // Reloading from disk proves the rename was also saved, not only made in memory.
            var saved = new JissekiDataSet();
            Assert.True(JissekiDataSet.LoadJisseki("13101012", saved, Path.Combine(dir, "data", Dir.DataFileName)));
            Assert.Equal(2, saved.Jisseki.Count(x => x.TaishoushaID == C));
            Assert.Equal(C, saved.MonsinJisseki.Single().TaishoushaID);
        }

        [Fact]
        public void PrintLaysOutThePersonsItemsOnPages()
        {
            TwoPersons();
            // 40 visits: more than one page of 30 rows
            for (int i = 1; i < 40; i++)
            {
                // Subitems 1 to 39 join the visit at subitem 0 from TwoPersons, giving 40 rows of
                // item 22.
                JissekiDataSet.Master.Jisseki.AddJissekiRow(A, 22, i, "2024/06/01");
            }
            using (var form = new PrintTaishoushaData())
            {
                form.TaishoushaID = A;
                form.Show();
                var grid = Field<ASSJKDataGridView>(form, "assjkDataGridView1");
                // The grid has 41 rows, which equals A's one age row plus 40 visit rows. The age
                // 80 appears in column 2 and the last visit carries its ordinal in column 1.
                Assert.Equal(41, grid.Rows.Count);
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[2].Value == "80");
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => ((string)r.Cells[1].Value).EndsWith("（40回目）"));

                var doc = Field<PrintDocument>(form, "printDocument1");
                var preview = new PreviewPrintController();
                // PreviewPrintController renders pages to images instead of a printer, so the page
                // count can be read back: 41 rows at 30 a page make 2 pages.
                doc.PrintController = preview;
                doc.Print();
                Assert.Equal(2, preview.GetPreviewPageInfo().Length);
                // Paging the rows onto pages must leave every grid row visible afterwards.
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.True(r.Visible));
            }
        }

        [Fact]
        public void GridPrintKeepsThePrintFontAndTheAlignment()
        {
            using (var form = new Form())
            {
                // With adding rows turned off, the added row is the only one. With headers hidden,
                // the cells start at the top of the printed rectangle.
                var grid = new ASSJKDataGridView { AllowUserToAddRows = false, ColumnHeadersVisible = false };
                form.Controls.Add(grid);
                grid.Columns.Add("a", "a");
                grid.Columns.Add("b", "b");
                grid.Columns.Add("c", "c");
                // Widths of 100 + 100 + 5 fill the 205-unit print rectangle exactly, so the two
                // wide cells start at x 0 and x 100.
                grid.Columns[0].Width = grid.Columns[1].Width = 100;
                grid.Columns[2].Width = 5;
                grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomCenter;
                // The narrow third cell cannot hold its 300 lines even at the smallest size
                grid.Rows.Add("あ", "あ", string.Join("\n", Enumerable.Repeat("あ", 300)));
                grid.Rows[0].Height = 100;
                // The first cell gets an explicit font equal to the default, so only the second
                // cell relies on the default style. Both should still print identically.
                grid[0, 0].Style.Font = grid.DefaultCellStyle.Font;
                form.Show();

                // The print font is twice the screen's: the cell with its own font is scaled to it
                var doc = new PrintDocument();
                // The rectangle's height of 100 matches the row height, and the print font is the
                // default family at double size.
                doc.PrintPage += (s, e) => grid.Print(e, new Rectangle(0, 0, 205, 100), new Font(grid.DefaultCellStyle.Font.FontFamily, grid.DefaultCellStyle.Font.Size * 2));
                var preview = new PreviewPrintController();
                doc.PrintController = preview;
                doc.Print();
                // One pixel a unit; the rows of dark pixels inside each of the two 100 x 100 cells
                var page = (Bitmap)preview.GetPreviewPageInfo()[0].Image;
                // For the cells starting at x 0 and x 100, this lists each y from 3 to 96 that has
                // a pixel with red below 128 between x+3 and x+96. The 3-pixel margin keeps grid
                // lines out of the count.
                var ink = new[] { 0, 100 }.Select(x => Enumerable.Range(3, 94).Where(y => Enumerable.Range(x + 3, 94).Any(i => page.GetPixel(i, y).R < 128)).ToList()).ToList();
                // More than five inked rows, with the first one below y 50, means text was drawn
                // in the lower half as BottomCenter asks. Equal counts mean both cells used the
                // same size.
                Assert.All(ink, rows => Assert.True(rows.Count > 5 && rows.First() > 50, "text at the bottom of its cell"));
                Assert.Equal(ink[0].Count, ink[1].Count);

                // With its only row hidden the grid prints nothing
                grid.CurrentCell = null;
                grid.Rows[0].Visible = false;
                // No assertion follows: this print only has to complete without an exception.
                doc.Print();
            }
        }

        [Fact]
        public void CsvExportWritesThePersonsAndTheirValues()
        {
            TwoPersons();
            // This adds an empty value for B. The export still has only four lines (header, A's
            // items 12 and 22, and B's age), so empty values are left out.
            JissekiDataSet.Master.Jisseki.AddJissekiRow(B, 13, 0, "");
            using (var form = new ExportTaishoushaData())
            {
                form.Show();
                string file = Path.Combine(dir, "persons.csv");
                // Exporting the form's own grid checks what the window shows. The file is written
                // in Shift JIS and read back with the same encoding.
                CSV.ExportAsSJIS(file, Field<DataGridView>(form, "dataGridView1"));
                string[] lines = File.ReadAllLines(file, CSV.SJISEncoding);
                Assert.Equal("\"対象者ID\",\"グループ\",\"項目ID\",\"項目\",\"枝番\",\"値\"", lines[0]);
                Assert.Equal(4, lines.Length);
                Assert.StartsWith("\"" + A + "\"", lines[1]);
                // The item name is looked up in the master data, so the check holds whatever the
                // name of item 12 is.
                Assert.EndsWith(",\"12\",\"" + MasterDataSet.Master.ItemMaster.FindByItemID(12).ItemName + "\",\"0\",\"80\"", lines[1]);
                Assert.EndsWith("\"75\"", lines[3]);
                Assert.DoesNotContain(lines, l => l.Contains("チーム"));
            }
        }

        [Fact]
        public void ClosedDialogLeavesNothingForTheFinalizer()
        {
            TwoPersons();
            using (var main = new MainForm())
            {
                main.Show();
                Form shown = null;
                // Invokes MainForm's private click handler by reflection. The callback passed
                // through Later receives the dialog that opens, keeps it in shown and closes it.
                Run(() => Call(main, typeof(MainForm), "AddTaishoushaButton_Click", main, EventArgs.Empty),
                    Later(f => (shown = f).Close()));
                Assert.True(shown.IsDisposed);
                // A forced collection with finalizers run right after the dialog closed must
                // neither throw nor hide the main window.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.True(main.Visible);
            }
        }
    }
}
