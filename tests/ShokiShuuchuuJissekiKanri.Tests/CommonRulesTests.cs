/*
 * Checks the shared helpers through their expected results: team ID kinds and parts, person ID
 * forms, era-year texts, and the input boxes, grid columns and CSV export used on forms. Each test
 * builds its own inputs. The WinForms tests put controls on a throwaway Form that is shown, so the
 * controls get handles before they are driven, and dispose it with using. Test parallelization is
 * switched off for the whole assembly, so these tests run one at a time alongside the tests that
 * replace static masters and settings.
 */
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    public class CommonRulesTests
    {
        [Fact]
        public void TeamIDKindsAndParts()
        {
            // Expected kinds follow the length of the ID: 2 characters give Pref, 5 City, 7 Team
            // and 8 Terminal. A length of 3 and null both give NA, while the empty string and
            // 0012345 give Country.
            Assert.Equal(TeamIDType.Country, TeamID.GetIDType(""));
            Assert.Equal(TeamIDType.Country, TeamID.GetIDType("0012345"));
            Assert.Equal(TeamIDType.Pref, TeamID.GetIDType("13"));
            Assert.Equal(TeamIDType.City, TeamID.GetIDType("13101"));
            Assert.Equal(TeamIDType.Team, TeamID.GetIDType("1310101"));
            Assert.Equal(TeamIDType.Terminal, TeamID.GetIDType("13101012"));
            Assert.Equal(TeamIDType.NA, TeamID.GetIDType("131"));
            Assert.Equal(TeamIDType.NA, TeamID.GetIDType(null));

            // 13101012 splits as 13 | 101 | 01 | 2, so the City part is characters 2 to 4; a
            // 7-character ID has no Terminal part and gives null.
            Assert.Equal("101", TeamID.GetPart("13101012", TeamIDType.City));
            Assert.Equal("2", TeamID.GetPart("13101012", TeamIDType.Terminal));
            Assert.Null(TeamID.GetPart("1310101", TeamIDType.Terminal));
            // Terminal digit 1 marks the main terminal. For the Terminal kind, the
            // team-information ID swaps the last digit for 1; for the City kind it keeps the first
            // 5 characters.
            Assert.True(TeamID.IsMainTerminal("13101011"));
            Assert.False(TeamID.IsMainTerminal("13101012"));
            Assert.Equal("13101011", TeamID.GetTeamIDForTeamJouhou("13101012", TeamIDType.Terminal));
            Assert.Equal("13101", TeamID.GetTeamIDForTeamJouhou("13101012", TeamIDType.City));
        }

        [Fact]
        public void TeamIDFromPartsPadsAndReportsErrors()
        {
            var ok = TeamID.ConvertToDelimitedForm("13", "101", "01", "2");
            Assert.Equal("13101012", ok.TeamID);
            Assert.Empty(ok.Errors);

            // City 7 is zero-padded to 007, yet one error is still expected for this input.
            var padded = TeamID.ConvertToDelimitedForm("13", "7", "", "");
            Assert.Equal("13007", padded.TeamID);
            Assert.Single(padded.Errors);

            // A missing city stops the ID at the prefecture, and the first error is tagged with
            // the kind of the part given after the gap, Team.
            var gap = TeamID.ConvertToDelimitedForm("13", "", "01", "");
            Assert.Equal("13", gap.TeamID);
            Assert.Equal(TeamIDType.Team, gap.Errors[0].TeamIDType);

            Assert.Equal("", TeamID.ConvertToDelimitedForm("99", "999", "99", "9").TeamID);
            // With the team empty, the terminal 5 is dropped and 13101 is left.
            Assert.Equal("13101", new TeamID("13", "101", "", "5").Text);
            Assert.Equal("01", new TeamID("13101012").Team);
            Assert.True(TeamID.IsWellFormed("13", "101", ""));
            Assert.False(TeamID.IsWellFormed("13", "", "01"));
        }

        [Fact]
        public void TaishoushaIDForms()
        {
            // Short IDs are padded to 6 digits, taken from after the hyphen of a long ID, and null
            // when not numeric. A long ID is the team ID, a hyphen and the 6-digit number.
            Assert.Equal("000042", TaishoushaID.GetShortID("42"));
            Assert.Equal("000042", TaishoushaID.GetShortID("13101012-42"));
            Assert.Equal("123456", TaishoushaID.GetShortID("13101012-123456"));
            Assert.Null(TaishoushaID.GetShortID("abc"));
            Assert.Equal("13101012-000007", TaishoushaID.GetLongID("13101012", 7));
            // Team-information rows use the suffix チーム in place of a number. GetTeamID accepts
            // that suffix or exactly 6 digits, so a 1-digit suffix gives null.
            Assert.Equal("13101012-チーム", TeamID.GetTaishoushaIDForTeamJouhou("13101012", TeamIDType.Team));
            Assert.Equal("13101012", TaishoushaID.GetTeamID("13101012-000007"));
            Assert.Equal("13101011", TaishoushaID.GetTeamID("13101011-チーム"));
            Assert.Null(TaishoushaID.GetTeamID("13101012-7"));
            Assert.True(TaishoushaID.IsTaishoushaIDForTeam("13101011-チーム"));
            Assert.False(TaishoushaID.IsTaishoushaIDForTeam("13101011-000001"));
        }

        [Fact]
        public void TaishoushaIDConverterChecksTheOldTeam()
        {
            // Built with the old team 1234567 and the new team 13101012. Matching IDs get the new
            // prefix, a different prefix gives null with a mismatch text, and an ID without a
            // number part gives TooShort. Status and text describe the latest Convert.
            var conv = new TaishoushaIDConverterWithChecker("1234567", "13101012");
            Assert.Equal("13101012-000001", conv.Convert("1234567-000001"));
            Assert.Equal(TaishoushaIDConverterWithChecker.ErrorStatus.OK, conv.ConvertErrorStatus);
            Assert.Null(conv.Convert("7654321-000001"));
            Assert.Equal("チームID不一致", conv.ConvertErrorText);
            Assert.Null(conv.Convert("1234567"));
            Assert.Equal(TaishoushaIDConverterWithChecker.ErrorStatus.TooShort, conv.ConvertErrorStatus);
        }

        [Fact]
        public void NendoTexts()
        {
            // 2016 is Heisei 28 (2016 - 1988). January to March belong to the previous fiscal
            // year, so month 2 of fiscal 2016 is numbered with calendar year 2017, giving 201702,
            // while May gives 201605. 1 May 2019 is year 1 of Reiwa.
            Assert.Equal("平成28年度", GengouNendoBox.GetNendoText(2016));
            Assert.Equal("平成28年度", 2016.ToGengouNendo());
            Assert.Equal(201702, Nendo.GetSubNoForMonth(2016, 2));
            Assert.Equal(201605, Nendo.GetSubNoForMonth(2016, 5));
            Assert.Equal(1, Wareki.GetWarekiNen(new System.DateTime(2019, 5, 1)));
        }

        [Fact]
        public void DateBoxReadsAnEraNameFollowedByDigits()
        {
            // 令和 followed by 60501 reads as year 6, month 05, day 01, and Reiwa 6 is 2024.
            using (var box = new HidukeTextBox { Text = "令和60501" })
            {
                Assert.Equal(new System.DateTime(2024, 5, 1), box.Value);
            }
        }

        [Fact]
        public void NumberBoxKeepsTheEnteredValueWhenItsTextIsRounded()
        {
            using (var box = new NumTextBox { FormatStringWithoutFocus = "#,0" })
            {
                box.Text = "12.5";
                // leaving the field
                FormDriver.Call(box, typeof(Control), "OnValidating", new CancelEventArgs());
                // The #,0 format used without focus rounds 12.5 up to 13 in Text, while Value
                // keeps the entered 12.5.
                Assert.Equal("13", box.Text);
                Assert.Equal(12.5m, box.Value);
            }
        }

        [Fact]
        public void ItemPanelIsClearedByANullSource()
        {
            using (var panel = new JissekiGroupPanel())
            {
                // The null source must remove every control the first call created.
                panel.SetItemSource(Data.MasterDataSet.Master.ItemMaster, "1");
                panel.SetItemSource(null, "1");
                Assert.Empty(panel.Controls);
            }
        }

        /// <summary>The team information's 単価 column: a cleared cell commits as empty.</summary>
        [Fact]
        public void IntegerGridCellCanBeCleared()
        {
            // The column holds decimals, so an emptied cell must commit DBNull; the DataError
            // counter catches any failed conversion of the empty text.
            var table = new DataTable();
            table.Columns.Add("tanka", typeof(decimal));
            table.Rows.Add(4000m);
            using (var form = new Form())
            {
                var grid = new DataGridView { AutoGenerateColumns = false };
                grid.Columns.Add(new DataGridViewIntegerTextBoxColumn { DataPropertyName = "tanka" });
                int errors = 0;
                grid.DataError += (s, e) => errors++;
                form.Controls.Add(grid);
                grid.DataSource = table;
                // Showing the form gives the grid a handle and binding context, so the bound row
                // exists and can enter edit mode.
                form.Show();
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "";
                grid.EndEdit();
                Assert.Equal(0, errors);
                Assert.Equal(System.DBNull.Value, table.Rows[0][0]);
            }
        }

        [Fact]
        public void CSVSplitAndGridExport()
        {
            // Split cuts only at delimiters outside quotes and leaves the quotes in the field; a
            // trailing delimiter yields a last, empty field.
            Assert.Equal(new[] { "a", "\"b,c\"" }, CSV.Split("a,\"b,c\"", ','));
            Assert.Equal(new[] { "a", "" }, CSV.Split("a,", ','));

            var table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("flag", typeof(bool));
            table.Rows.Add("山田\"太郎\"", true);
            table.Rows.Add("佐藤", false);
            using (var form = new Form())
            {
                var grid = new DataGridView { AutoGenerateColumns = false };
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "name", HeaderText = "氏名" });
                // The hidden column must not appear in the export, and the check box column writes
                // its CSV true and false texts in place of the boolean.
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "name", HeaderText = "非表示", Visible = false });
                grid.Columns.Add(new DataGridViewCheckBoColumnEx { DataPropertyName = "flag", HeaderText = "済", CSVTrueValue = "○", CSVFalseValue = "×" });
                form.Controls.Add(grid);
                grid.DataSource = table;
                form.Show();
                string file = Path.GetTempFileName();
                CSV.ExportAsSJIS(file, grid);
                string[] lines = File.ReadAllLines(file, CSV.SJISEncoding);
                // There are three lines, the header and the two rows, with no line for the grid's
                // empty new row. Every field is quoted, and an inner quote is doubled.
                Assert.Equal(3, lines.Length);
                Assert.Equal("\"氏名\",\"済\"", lines[0]);
                Assert.Equal("\"山田\"\"太郎\"\"\",\"○\"", lines[1]);
                Assert.Equal("\"佐藤\",\"×\"", lines[2]);
                File.Delete(file);
            }
        }

        [Fact]
        public void FreeComboTakesTextWithoutList()
        {
            using (var form = new Form())
            {
                var panel = new EditableComboBoxPanel();
                form.Controls.Add(panel);
                form.Show();
                // With no list items set, the panel's text box must stay enabled.
                Assert.True(FormDriver.Field<TextBoxEx>(panel, "textBoxEx1").Enabled);
            }
        }
    }
}
