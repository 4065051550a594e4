/*
 * Imports records into the shared master data set in two ways: by converting a file from the
 * previous data version, or by merging one or more same-version files from other teams or PCs. The
 * old-version path runs entirely on the UI thread. It loads the file, checks that all
 * TaishoushaIDs belong to one team, converts each ID and item value, spreads team items over nendo
 * sub numbers, writes the master tables and saves. The merge path hands the chosen file list to
 * confirmWorker, whose progress callback asks for confirmation on the UI thread and then starts
 * bulkImportWorker. That worker replaces each TaishoushaID's rows, and its completion handler
 * rebuilds Taishousha, recalculates Hiyou and saves. Both paths write results to convertLogTable,
 * whose columns differ per path, and show it in TaishoushaIDGrid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.common.Hiyou;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using System.Text.RegularExpressions;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Import
{
  /// <summary>
  /// Holds per-import state in fields: four ID tables that are reset for each old-version import,
  /// and convertLogTable with its view, which are recreated by whichever path starts. Grid columns
  /// with the c1_ prefix show the old-version log and those with c2_ show the merge log.
  /// </summary>
  public class ImportForm : BaseForm
  {
    public ImportFormMode mode = ImportFormMode.SameVersionData;

    /// <summary>
    /// With no argument, the form opens on the same-version merge tab.
    /// </summary>
    public ImportForm() : this (ImportFormMode.SameVersionData)
    {
    }

    /// <summary>
    /// Reads the old-version settings file only to prefill the old team ID box. Any failure while
    /// reading it leaves that box empty rather than stopping the form. The mode argument then picks
    /// the starting tab and which control gets focus.
    /// </summary>
    public ImportForm(ImportFormMode mode)
    {
      InitializeComponent();

      myTeamIDBox.Text = SettingDataSet.AreaID;
      otherAreaTeamIDBox.Text = "";
      statusLabel.Text = "";

      var v2DataDirectory = Dir.OldVersions.V2JissekiDataDirectory;
      fileNameTextBox.Text = Dir.OldVersions.V2DataFilePath;

      var v2Settings = new SettingDataSet();

      try
      {
        ver1DataAreaCdBox.Text = "";
        var settingsFileName = Path.Combine(v2DataDirectory, "settings.xml");
        // DTD processing is prohibited and no resolver is set, so reading the settings XML
        // resolves no external entities.
        var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        using (var reader = XmlReader.Create(settingsFileName, readerSettings))
        {
          v2Settings.ReadXml(reader);
        }

        if (v2Settings != null)
        {
          // Only the AreaID row is used; if the file has no such row, the box stays empty.
          var areaIDRow = v2Settings.Setting.FindByItemKey("AreaID");
          if (areaIDRow != null)
          {
            ver1DataAreaCdBox.Text = areaIDRow.ItemValue;
          }
        }
      }
      catch (Exception)
      {
      }

      // Each case makes one tab page visible and moves focus to the first control the user needs
      // on it. For a merge that is the file box. For an old-version import it is the team ID box
      // when that box is still empty, otherwise the import button.
      switch (mode)
      {
        case ImportFormMode.SameVersionData:
          tabPage1.Select();
          ImportModeTab.SelectedTab = tabPage2;
          textBoxEx5.Select();
          break;
        case ImportFormMode.PreviousVersionData:
          tabPage2.Select();
          ImportModeTab.SelectedTab = tabPage1;
          if (string.IsNullOrEmpty(ver1DataAreaCdBox.Text))
          {
            ver1DataAreaCdBox.Select();
          }
          else
          {
            importPreviousVersionDataButton.Select();
          }
          break;
      }
    }

    /// <summary>
    /// Shows the open dialog and returns the chosen paths, or null when the dialog is cancelled.
    /// When a text box is given, it receives the joined names, so a cancel leaves the box's text as
    /// it was.
    /// </summary>
    private string[] SelectFile(TextBox tb, bool multiselect)
    {
      var dlg = new OpenFileDialog();
      dlg.Title = "ファイル選択 (データ統合・取込)";
      dlg.Multiselect = multiselect;
      dlg.Filter = "データファイル(*.dat)|*.dat|すべてのファイル(*.*)|*.*";

      if (dlg.ShowDialog() == DialogResult.OK)
      {
        var fileNames = dlg.FileNames;
        if (tb != null && fileNames != null && fileNames.Length > 0)
        {
          tb.Text = ConcatenateFileNames(fileNames);
        }
        return fileNames;
      }
      return null;
    }

    /// <summary>
    /// Joins names in a form that can be split again. One name is returned bare; several are each
    /// wrapped in double quotes and separated by a space, e.g. a.dat and b.dat give "a.dat"
    /// "b.dat". mergeDataButton_Click reads the quoted form back with a regex.
    /// </summary>
    private static string ConcatenateFileNames(string[] fileNames)
    {
      if (fileNames.Length == 1)
      {
        return fileNames[0];
      }

      var quotedFileNames = fileNames.AsEnumerable().Select(x => "\"" + x + "\"");
      var concatenated = string.Join(" ", quotedFileNames);
      return concatenated;
    }

    /// <summary>
    /// Single-file selection for the old-version tab; afterwards the box holds just that one path.
    /// </summary>
    private void FileSelectVer1()
    {
      TextBox tb = fileNameTextBox;
      var fileNames = SelectFile(tb, false);

      if (fileNames != null && fileNames.Length > 0)
      {
        tb.Text = fileNames[0];
      }
    }

    /// <summary>
    /// Multi-file selection for the merge tab. Each chosen name is parsed with
    /// SameVersionDataImportInfo, and if any name yields no team ID an error is shown, worded
    /// differently when every file lacks one. The disabled team ID box is filled only when exactly
    /// one file was chosen and its ID was found.
    /// </summary>
    private void FileSelectVer2()
    {
      TextBox tb = textBoxEx5;
      var fileNames = SelectFile(tb, true);

      if (fileNames != null && fileNames.Length > 0)
      {
        tb.Text = ConcatenateFileNames(fileNames);

        // Counts the names whose file name matches neither pattern in SameVersionDataImportInfo,
        // e.g. three files of which one has a free-form name give a count of 1.
        var noTeamIDCount = fileNames.Select(x => new SameVersionDataImportInfo(Path.GetFileName(x)))
          .Where(x => x != null)
          .Select(x => x.EncTeamID)
          .Count(x => x == null);

        if (noTeamIDCount > 0)
        {
          var message = string.Format("{0}\r\nファイル名を確認してください。", noTeamIDCount == fileNames.Length ? "チームIDが自動取得できません。" : "チームIDが自動取得できないファイル名があります。");
          MsgBox.ShowError(message);
        }
        else if (fileNames.Length == 1)
        {
          var info = new SameVersionDataImportInfo(Path.GetFileName(fileNames[0]));
          otherAreaTeamIDBox.Text = info.EncTeamID;
        }
      }
    }

    /// <summary>
    /// After selection, takes a team ID for the old-version import from the path, first from the
    /// file name and then from the parent folder name. The result overwrites the team ID box, which
    /// the import button reads.
    /// </summary>
    private void FileSelectButton1_Click(object sender, EventArgs e)
    {
      FileSelectVer1();

      var path = fileNameTextBox.Text;
      // With the box left empty (dialog cancelled) there is no name to take a team ID from.
      if (string.IsNullOrEmpty(path))
      {
        return;
      }
      var fileName = Path.GetFileName(path);
      var directoryName = Path.GetDirectoryName(path);
      var folderName = Path.GetFileName(directoryName);

      // The file-name pattern needs the literal prefix before the digits and may match anywhere in
      // the name. The folder pattern takes the first run of digits, e.g. a folder named 1234567x
      // gives 1234567. When neither pattern matches, the box keeps its earlier value.
      var reFileNameTeamID = new Regex(@"実績-(?<TEAMID>\d+)", RegexOptions.IgnoreCase);
      var reFolderTeamID = new Regex(@"(?<TEAMID>\d+)");

      if (reFileNameTeamID.IsMatch(fileName))
      {
        var teamID = reFileNameTeamID.Match(fileName).Groups["TEAMID"].Value;
        ver1DataAreaCdBox.Text = teamID;
      }
      else if (reFolderTeamID.IsMatch(folderName))
      {
        ver1DataAreaCdBox.Text = reFolderTeamID.Match(folderName).Groups["TEAMID"].Value;
      }
    }

    private void FileSelectButton2_Click(object sender, EventArgs e)
    {
      FileSelectVer2();
    }

    /// <summary>
    /// Runs these checks in order and stops at the first failure: a file name is given, the file
    /// exists, the team ID is not empty, TeamID.GetOldVerIDType rates the entered ID as terminal
    /// type, and this PC's own ID is terminal type. Only after all of them pass is the import run,
    /// under a wait cursor.
    /// </summary>
    private void importPreviousVersionDataButton_Click(object sender, EventArgs e)
    {
      var tb = GetFileNameTextBox(importPreviousVersionDataButton);

      if (tb == null)
      {
        return;
      }

      var fileName = tb.Text;

      if (string.IsNullOrEmpty(fileName))
      {
        MsgBox.ShowError("ファイル名を指定してください。");
        return;
      }

      var fileExists = false;

      try
      {
        // An exception from File.Exists leaves fileExists false, so that case is reported as a
        // missing file.
        fileExists = File.Exists(fileName);
      }
      catch (Exception)
      {
      }

      if (!fileExists)
      {
        MsgBox.ShowError("指定されたファイルが存在しません。\r\n" + fileName);
        return;
      }

      var areaCd = ver1DataAreaCdBox.Text;

      if (string.IsNullOrEmpty(areaCd))
      {
        MsgBox.ShowError("チームIDを入力してください。");
      }
      else if (TeamID.GetOldVerIDType(areaCd) != TeamIDType.Terminal)
      {
        MsgBox.ShowError("統合・閲覧モードのデータを取り込むことはできません。");
      }
      else
      {
        var newTeamID = myTeamIDBox.Text;

        if (TeamID.GetIDType(newTeamID) != TeamIDType.Terminal)
        {
          MsgBox.ShowError("統合・閲覧モードでは旧バージョンのデータを取り込むことはできません。");
        }
        else
        {
          // ImportOldVersionData shows its own errors, and the finally block restores the cursor
          // whatever happens.
          try
          {
            Cursor = Cursors.WaitCursor;
            ImportOldVersionData(areaCd, fileName, newTeamID);
          }
          catch (Exception)
          {
          }
          finally
          {
            Cursor = Cursors.Default;
          }
        }
      }
    }

    /// <summary>
    /// With an empty box, the file dialog opens first. If something was chosen, the handler calls
    /// itself once so the new text goes through the same checks. The text is then split into quoted
    /// names as written by ConcatenateFileNames, or taken whole as a single name.
    /// </summary>
    private void mergeDataButton_Click(object sender, EventArgs e)
    {
      var tb = GetFileNameTextBox(DataFileVersionEnum.SameVersion);

      if (tb == null)
      {
        return;
      }

      var text = tb.Text;

      if (string.IsNullOrEmpty(text))
      {
        FileSelectVer2();

        if (string.IsNullOrEmpty(tb.Text))
        {
          return;
        }
        mergeDataButton_Click(sender, e);
        return;
      }

      var fileExists = false;
      // The match is non-greedy, so each quoted name is a separate match. The quotes are cut off
      // before the name is parsed, e.g. "a.dat" gives a.dat.
      var reQuoted = new Regex("\".+?\"");
      var list = new List<SameVersionDataImportInfo>();

      if (reQuoted.IsMatch(text))
      {
        var matches = reQuoted.Matches(text);
        foreach (Match m in matches)
        {
          var info = new SameVersionDataImportInfo(m.Value.Substring(1, m.Value.Length - 2));
          list.Add(info);
        }
      }
      else
      {
        var info = new SameVersionDataImportInfo(text);
        list.Add(info);
      }

      var teamIDMissing = false;

      // The first missing file aborts the whole merge. A name without a team ID only sets a flag
      // for the decision below.
      foreach (var info in list)
      {
        try
        {
          fileExists = File.Exists(info.FileName);
        }
        catch (Exception)
        {
        }

        if (!fileExists)
        {
          MsgBox.ShowError("指定されたファイルが存在しません。\r\n" + info.FileName);
          return;
        }

        if (string.IsNullOrEmpty(info.EncTeamID))
        {
          teamIDMissing = true;
        }
      }

      // Outside Program.hamkenMode, a file without a team ID blocks the merge. In that mode the
      // user may confirm instead: Cancel stops the merge, and otherwise the list goes on
      // unchanged.
      if (teamIDMissing)
      {
        if (!Program.hamkenMode)
        {
          MsgBox.ShowError("チームIDが自動取得できないファイルが含まれているため取り込みできません。\r\nファイル名を確認してください。");
          return;
        }

        if (MsgBox.ShowConfirm("チームIDが自動取得できないファイルが含まれています。\r\n当該ファイルを読み飛ばして他のファイルを処理しますか？", MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
        {
          return;
        }
      }

      // confirmWorker only relays the list back to the UI thread, where the confirmation dialog is
      // shown. A click while it is still busy starts nothing.
      try
      {
        Cursor = Cursors.WaitCursor;
        if (!confirmWorker.IsBusy)
        {
          confirmWorker.RunWorkerAsync(list);
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Maps a sender control to its tab's file box through GetDataFileVersion; an unknown sender
    /// gives null.
    /// </summary>
    private TextBox GetFileNameTextBox(object sender)
    {
      var ver = GetDataFileVersion(sender);
      return GetFileNameTextBox(ver);
    }

    /// <summary>
    /// PreviousVersion maps to the old-version tab's fileNameTextBox and SameVersion to the merge
    /// tab's textBoxEx5; NA gives null.
    /// </summary>
    private TextBox GetFileNameTextBox(DataFileVersionEnum ver)
    {
      switch (ver)
      {
        case DataFileVersionEnum.PreviousVersion:
          return fileNameTextBox;
        case DataFileVersionEnum.SameVersion:
          return textBoxEx5;
        default:
          return null;
      }
    }

    private string GetFileName(object sender)
    {
      var tb = GetFileNameTextBox(sender);
      if (tb != null)
      {
        return tb.Text;
      }
      return null;
    }

    /// <summary>
    /// Each tab's import button and browse button map to that tab's version; any other control maps
    /// to NA.
    /// </summary>
    private DataFileVersionEnum GetDataFileVersion(object sender)
    {
      if (sender == importPreviousVersionDataButton || sender == FileSelectButton1)
      {
        return DataFileVersionEnum.PreviousVersion;
      }
      else if (sender == mergeDataButton || sender == FileSelectButton2)
      {
        return DataFileVersionEnum.SameVersion;
      }
      return DataFileVersionEnum.NA;
    }

    #region Process for previous versions

    /// <summary>
    /// Item sub numbers are compared against these either as a bare nendo or as nendo*100 plus a
    /// month, as CheckNendo and GetSubNoListWithMonth do. dataVersion starts at defaultDataVersion
    /// and only CheckNendo raises it to currentDataVersion. Team items are expanded only while it
    /// stays at the default.
    /// </summary>
    private const int defaultDataVersion = 201500;
    private const int defaultOldNendo = 2015;
    private const int currentDataVersion = 201600;
    private const int V2TeamIDLength = 7;

    /// <summary>
    /// Per-import state, recreated at the start of each old-version import.
    /// taishoushaIDConvertTable caches each old TaishoushaID's result, with null for refused IDs.
    /// skippedTaishoushaIDList holds the old IDs refused because their converted ID was already
    /// taken, and its count goes into the final message.
    /// </summary>
    private Dictionary<string, string> taishoushaIDConvertTable = new Dictionary<string,string>();
    private HashSet<string> newTaishoushaIDList = new HashSet<string>();
    private Dictionary<string, string> irregularConvertTable = new Dictionary<string, string>();
    private HashSet<string> skippedTaishoushaIDList = new HashSet<string>();

    /// <summary>
    /// Which tab a control belongs to, or NA for any other sender.
    /// </summary>
    private enum DataFileVersionEnum
    {
      NA,
      PreviousVersion,
      SameVersion,
    }

    /// <summary>
    /// Import keeps the row; ValueToSkip and ItemToSkip make ImportOldVerDataTable drop the row
    /// after logging it.
    /// </summary>
    private enum SkipReason
    {
      Import,
      ValueToSkip,
      ItemToSkip,
    }

    /// <summary>
    /// Outcome of converting one choice value. Shori is the log handle text, and when it is null or
    /// empty nothing is logged. Message is the remark written with it.
    /// </summary>
    private class ConvertResult
    {
      public SkipReason Reason;
      public string Shori;
      public string Message;

      public ConvertResult(SkipReason reason, string shori, string message)
      {
        Reason = reason;
        Shori = shori;
        Message = message;
      }

      /// <summary>
      /// Import leaves Shori null, so an unchanged value adds no log row. Both skip reasons set the
      /// discard handle and build the remark from GetReasonText.
      /// </summary>
      public ConvertResult(SkipReason reason)
      {
        Reason = reason;

        switch (reason)
        {
          case SkipReason.Import:
            Shori = null;
            Message = "";
            break;
          case SkipReason.ValueToSkip:
          case SkipReason.ItemToSkip:
            Shori = "破棄";
            Message = GetReasonText(reason) + "破棄しました。";
            break;
        }
      }

      public ConvertResult() : this(SkipReason.Import, null, "")
      {
      }

      private static string GetReasonText(SkipReason sr)
      {
        switch (sr)
        {
          case SkipReason.Import:
            return "";
          case SkipReason.ItemToSkip:
            return "引き継がない項目のため";
          case SkipReason.ValueToSkip:
            return "対応する値がないため";
          default:
            return "不明な理由";
        }
      }
    }

    /// <summary>
    /// During an old-version import the log table has eight columns, and during a merge it has
    /// three. AddLog needs the eight-column layout and AddLogVer2 the three-column one, so each
    /// path creates its table before logging. convertLogView wraps the same table and is what the
    /// grid and the log window show.
    /// </summary>
    private DataTable convertLogTable;
    private DataView convertLogView;

    private void filterJisseki(JissekiDataSet js)
    {
    }

    /// <summary>
    /// Runs the whole old-version import on the UI thread. The order is: recheck the own ID, set up
    /// the log and reset the per-import tables, load the file, validate the team grouping, build
    /// the ID converter, import every table except Taishousha, rebuild Taishousha from Jisseki,
    /// save, then report duplicates. An exception inside these steps restores the master data, and
    /// the grid still ends up bound to the log.
    /// </summary>
    private void ImportOldVersionData(string areaCd, string fileName, string newTeamID)
    {
      var v1TeamType = TeamID.GetIDType(newTeamID);

      if (v1TeamType != TeamIDType.Terminal)
      {
        MsgBox.ShowError(@"統合・閲覧モードでは旧バージョンのデータを取り込むことはできません。");
        return;
      }

      statusLabel.Text = @"ファイルを開いています...(" + fileName + @")";
      Refresh();

      var teamIDIsNotNullOrEmpty = !string.IsNullOrEmpty(newTeamID);

      convertLogTable = new DataTable();

      // Rows are added as plain value arrays, so this column order must match the argument order
      // of the eight-argument AddLog.
      convertLogTable.Columns.AddRange(new[]
                                        {
                                          new DataColumn("oldid", typeof (string)),
                                          new DataColumn("selected", typeof (string)),
                                          new DataColumn("newid", typeof (string)),
                                          new DataColumn("handle", typeof (string)),
                                          new DataColumn("itemid", typeof (int)),
                                          new DataColumn("itemname", typeof (string)),
                                          new DataColumn("itemvalue", typeof (string)),
                                          new DataColumn("remarks", typeof (string)),
                                        });

      // Shows only the grid columns whose name contains c1_, which includes c1_c2_Remarks. cSkip
      // matches neither prefix and stays hidden.
      SetGridColumnsVisiblity(1);

      convertLogView = new DataView(convertLogTable);
      TaishoushaIDGrid.AutoGenerateColumns = false;
      // The grid stays unbound while rows are logged. It is bound to the view once the import
      // finishes, or to the table in the finally block.
      TaishoushaIDGrid.DataSource = null;

      taishoushaIDConvertTable = new Dictionary<string, string>();
      newTaishoushaIDList = new HashSet<string>();
      irregularConvertTable = new Dictionary<string, string>();
      skippedTaishoushaIDList = new HashSet<string>();

      var importDataSet = new JissekiDataSet();

      try
      {
        // LoadJisseki reads the file using the entered team ID. When it returns false, the import
        // stops before any master table is touched.
        var result = JissekiDataSet.LoadJisseki(areaCd, importDataSet, fileName);
        filterJisseki(importDataSet);

        if (!result)
        {
          return;
        }
        bool multiTeamCheck, multiTerminalCheck, dataWithWrongIDExist;
        // Groups the file's TaishoushaIDs by team and terminal and derives three flags, which are
        // tested in this order. Several teams stop the import, several terminals are allowed only
        // on the main terminal, and IDs without a team need the user's confirmation.
        var groupedIDList = MultiTeamCheck(importDataSet, out multiTeamCheck, out multiTerminalCheck, out dataWithWrongIDExist);
        string teams, errorTeams;

        GenerateTeamLists(groupedIDList, out teams, out errorTeams);

        if (multiTeamCheck)
        {
          statusLabel.Text = @"複数のチームIDが混在するデータは取り込めません。";
          MsgBox.ShowError("複数のチームIDが混在するデータは取り込めません。\r\n" + teams);
          return;
        }

        if (multiTerminalCheck)
        {
          if (TeamID.IsMainTerminal())
          {
            MsgBox.ShowInfo("複数の端末データが含まれています。\r\n端末コードを除いた部分を新しいチームIDに置き換えて取り込みます。\r\n" + teams);
          }
          else
          {
            MsgBox.ShowError(string.Format("複数の端末データが含まれています。\r\n複数の端末データが含まれているVer.2のデータは、\r\n現在のチームIDの端末コードが {1} でないと取り込めません。\r\n{0}", teams, "1"));
            return;
          }
        }

        if (dataWithWrongIDExist)
        {
          if (MsgBox.ShowConfirm("不正なIDを持つデータが登録されています。\r\n不正なIDを持つデータを無視して取り込みます。\r\n\r\n<不正なチームID(対象者ID)>\r\n" + errorTeams + "\r\n\r\n<正常なチームID>\r\n" + teams, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
          {
            return;
          }
        }

        // With several terminals, the converter maps from the entered ID minus its last character
        // (e.g. 1234561 becomes 123456) to the own team ID without its terminal code. IDs from
        // every terminal therefore convert under one team prefix.
        TaishoushaIDConverterWithChecker conv = null;

        if (multiTerminalCheck)
        {
          conv = new TaishoushaIDConverterWithChecker(areaCd.Substring(0, areaCd.Length - 1), TeamID.GetTeamIDWithoutTerminalCd(newTeamID));
        }
        else
        {
          conv = new TaishoushaIDConverterWithChecker(areaCd, newTeamID);
        }

        // Only TaishoushaIDs from valid team groups may be imported; rows of any other ID are
        // dropped and logged once per table.
        var taishoushaIDListToImport = GetTaishoushaIDListToImport(groupedIDList);

        foreach (DataTable dtOldVer in importDataSet.Tables)
        {
          // Taishousha is not copied; it is rebuilt from the imported Jisseki rows after all other
          // tables are in.
          if (dtOldVer.TableName == "Taishousha")
            continue;

          // Tables in the file that the master data set lacks are ignored. Each imported table is
          // accepted right after it is filled.
          var dtCur = JissekiDataSet.Master.Tables[dtOldVer.TableName];

          if (dtCur != null)
          {
            ImportOldVerDataTable(conv, dtOldVer, dtCur, taishoushaIDListToImport);
            dtCur.AcceptChanges();
          }
        }

        statusLabel.Text = @"対象者情報を検索中...";
        Refresh();
        // The rebuild reads Master.Jisseki, so it has to come after the table loop.
        JissekiDataSet.Master.Taishousha.Clear();
        JissekiDataSet.Master.Taishousha.Merge(JissekiDataSet.GetTaishoushaMaster(JissekiDataSet.Master.Jisseki));

        TaishoushaIDGrid.DataSource = convertLogView;

        statusLabel.Text = @"データを保存中...";
        Refresh();

        JissekiDataSet.SaveJisseki();

        statusLabel.Text = @"取込を完了しました。";
        Refresh();

        MsgBox.ShowInfo("取込を完了しました。");

        var errorMessage = "";

        // Both counts are combined into one error message. An ImportLogForm then opens on just the
        // log rows whose handle is one of the three labels in the filter.
        if (skippedTaishoushaIDList.Count > 0)
        {
          errorMessage = string.Format("対象者ID重複のため、{0:#,0}人の対象者情報が取り込めませんでした。", skippedTaishoushaIDList.Count);
        }

        if (irregularConvertTable.Count > 0)
        {
          if (errorMessage != "")
          {
            errorMessage += "\r\nまた、";
          }
          errorMessage += string.Format("{0:#,0}人の対象者IDが通常とは異なる変換規則で変換されています。", irregularConvertTable.Count);
        }

        if (errorMessage != "")
        {
          MsgBox.ShowError(errorMessage + "\r\n詳細は別ウィンドウでご確認ください。");
          var dv = new DataView(convertLogTable, "handle IN ('変換後ID重複(破棄)','対象者ID変換(重複)','破棄(変換後ID重複)')", "", DataViewRowState.CurrentRows);
          var dlg = new ImportLogForm(this, dv, TaishoushaIDGrid);
          dlg.Show();
        }
      }
      catch (Exception ex)
      {
        MsgBox.ShowError(ex.Message);
        // Tables already emptied or half filled are replaced by the data saved before the import.
        JissekiDataSet.Master.Clear();
        JissekiDataSet.InitMaster();
      }
      finally
      {
        if (TaishoushaIDGrid.DataSource == null)
        {
          TaishoushaIDGrid.DataSource = convertLogTable;
        }
      }
    }

    /// <summary>
    /// Builds two display texts for the dialogs, each starting with the dashes line. teams gets one
    /// line per valid terminal group key, and errorTeams one line per TaishoushaID whose team could
    /// not be found. Sub groups with a null key occur only under the null outer group.
    /// </summary>
    private static void GenerateTeamLists(IEnumerable<IGrouping<string, IGrouping<string, string>>> groupedIDList, out string teams, out string errorTeams)
    {
      teams = "----";
      errorTeams = "----";

      var teamLists = new List<string>();
      var errorTeamLists = new List<string>();

      foreach (var group in groupedIDList)
      {
        foreach (var subGroup in group)
        {
          if (subGroup.Key == null)
          {
            foreach (var str in subGroup)
            {
              errorTeams += "\r\n" + str;
              errorTeamLists.Add(str);
            }
          }
          else
          {
            teams += "\r\n" + (subGroup.Key ?? "<不正なチームID>");
            teamLists.Add(subGroup.Key);
          }
        }
      }
    }

    /// <summary>
    /// Groups in two levels. Distinct TaishoushaIDs are first grouped by the team ID that
    /// TaishoushaIDOldVer.GetTeamID returns. Those groups are then grouped by the first six
    /// characters of that key, with keys of six or fewer characters kept whole and a null key kept
    /// null. E.g. keys 1234561 and 1234562 both fall under 123456, giving one valid group with two
    /// terminals and multiTerminalCheck true.
    /// </summary>
    private static IEnumerable<IGrouping<string, IGrouping<string, string>>> MultiTeamCheck(JissekiDataSet js, out bool multiTeamCheck, out bool multiTerminalCheck, out bool dataWithWrongIDExist)
    {
      var taishoushaIDList = js.Jisseki.AsEnumerable().Select(x => x.TaishoushaID).Distinct();
      const int v2WholeIDLengthWithoutTerminalCd = 6;
      var teamsGroup = taishoushaIDList.GroupBy(x => TaishoushaIDOldVer.GetTeamID(x));
      var groupedIDList = teamsGroup.GroupBy(x => {
        return x.Key == null ? null : (x.Key.Length <= v2WholeIDLengthWithoutTerminalCd ? x.Key : x.Key.Substring(0, v2WholeIDLengthWithoutTerminalCd));
      });
      var correctIDList = groupedIDList.Where(x => x.Key != null);
      multiTeamCheck = correctIDList != null && correctIDList.Count() > 1;
      // This is evaluated only when at most one valid team group exists, and it is true when that
      // group holds more than one terminal. With no valid group it is false.
      multiTerminalCheck = correctIDList != null && !multiTeamCheck && correctIDList.Any(x => x.Count() > 1);
      // True exactly when a null-key group exists, since that is the only group the filter
      // removes.
      dataWithWrongIDExist = groupedIDList != null && correctIDList != null && groupedIDList.Count() != correctIDList.Count();
      return groupedIDList;
    }

    /// <summary>
    /// Deletes from the old table every row of an item whose subtype has a selection entry with the
    /// old value "-", and logs one line per item with the number of rows removed. It runs after
    /// AdjustItemValues, so a bulk conversion keyed on such an item still finds its source rows.
    /// </summary>
    private void RemoveItemsToSkip(JissekiDataSet.JissekiDataTable dtOldVer)
    {
      var itemSubTypeListToSkip = (from x in MasterDataSet.Master.ItemSelectionMaster.AsEnumerable()
                                   where x.OldVersionSelectionValue == "-"
                                   select x.ItemSubType).Distinct();

      if (itemSubTypeListToSkip != null && itemSubTypeListToSkip.Count() > 0)
      {
        var itemMasterRows = MasterDataSet.Master.ItemMaster.AsEnumerable().Where(x => itemSubTypeListToSkip.Contains(x.ItemSubType));
        var itemIDArray = itemMasterRows.Select(x => x.ItemID);

        if (itemIDArray != null && itemIDArray.Count() > 0)
        {
          foreach (var imr in itemMasterRows)
          {
            var itemName = imr.ItemName;
            var itemID = imr.ItemID;

            // Materialized with ToArray so that rows can be removed while looping.
            var dtRowsToDelete = dtOldVer.AsEnumerable().Where(x => x.ItemID == itemID).ToArray();

            if (dtRowsToDelete != null && dtRowsToDelete.Count() > 0)
            {
              foreach (var dr in dtRowsToDelete)
              {
                dtOldVer.RemoveJissekiRow(dr);
              }
              AddLog("", "", "引き継がない項目", itemID, itemName, "", string.Format("{0}件削除", dtRowsToDelete.Count()));
            }
          }
        }
      }
    }

    /// <summary>
    /// Clears the master table, then copies rows from the old table with the TaishoushaID replaced.
    /// For Jisseki the old table is first normalized: the data version is checked, bulk item
    /// conversions are applied and skipped items are removed. Each row then passes the allowed-ID
    /// check and the ID conversion. Jisseki rows also go through the item lookup, choice conversion
    /// and team sub number expansion. A row that fails any step is skipped.
    /// </summary>
    private void ImportOldVerDataTable(TaishoushaIDConverterWithChecker conv, DataTable dtOldVer, DataTable dtMain, HashSet<string> taishoushaIDListToImport)
    {
      try
      {
        dtMain.Clear();

        statusLabel.Text = string.Format("{0} テーブル({1:#,0}レコード)を取込中...", dtOldVer.TableName, dtOldVer.Rows.Count);
        Refresh();

        var isJisseki = dtMain.GetType() == typeof(JissekiDataSet.JissekiDataTable);
        int dataVersion = defaultDataVersion;
        if (isJisseki)
        {
          var oldJisseki = (JissekiDataSet.JissekiDataTable)dtOldVer;

          CheckNendo(ref dataVersion, oldJisseki);
          AdjustItemValues(oldJisseki);

          RemoveItemsToSkip(oldJisseki);
        }

        var itemSelection = MasterDataSet.Master.ItemSelectionMaster.AsEnumerable();

        // The bar counts the rows of this table and is never pushed past Maximum.
        progressBar1.Value = 0;
        progressBar1.Maximum = dtOldVer.Rows.Count;
        progressBar1.Minimum = 0;

        var convertedTaishoushaIDList = new HashSet<string>();

        foreach (DataRow drOldVer in dtOldVer.Rows)
        {
          if (progressBar1.Value < progressBar1.Maximum)
          {
            progressBar1.Value += 1;
          }

          var oldTID = (string)drOldVer["taishoushaid"];

          // A disallowed ID is logged once per table together with its row count;
          // convertedTaishoushaIDList only prevents repeating that log line.
          if (!taishoushaIDListToImport.Contains(oldTID))
          {
            if (!convertedTaishoushaIDList.Contains(oldTID))
            {
              convertedTaishoushaIDList.Add(oldTID);

              // Counts the rows of this ID plus any row whose TaishoushaID is not a string.
              var invalidTaishoushaCount = dtOldVer.AsEnumerable().Where(x => !(x["taishoushaid"] is string) || (string)x["taishoushaid"] == oldTID).Count();

              AddLog(oldTID, "", "破棄", DBNull.Value, "対象者ID", oldTID, string.Format("不正な対象者IDのため破棄しました。({0:#,0}レコード)", invalidTaishoushaCount));

            }
            continue;
          }

          // A null or empty result, from a refused or duplicate conversion, drops the row without
          // another log line, because GetNewTaishoushaIDCandidate already logged it once.
          var newTID = GetNewTaishoushaIDCandidate(conv, oldTID);

          if (string.IsNullOrEmpty(newTID))
          {
            continue;
          }

          int[] subNoList = null;

          if (isJisseki)
          {
            var itemID = (int)drOldVer["itemid"];

            //項目IDが現在のマスター項目定義にない場合は格納しない、ログに出力する

            MasterDataSet.ItemMasterRow imr = MasterDataSet.Master.ItemMaster.FindByItemID(itemID);

            // An item ID missing from the current ItemMaster drops the row, with a log line.
            if (imr == null)
            {
              AddLog(oldTID, newTID, "破棄", itemID, "<項目名不明>", drOldVer["itemvalue"], "対応する項目が存在しないため破棄しました。");
              continue;
            }

            var itemName = imr.ItemName;

            var curValue = drOldVer["itemvalue"] as string;

            // Only choice-type items go through value conversion. ConvertItemValuesForSentaku may
            // rewrite the row's value in place before the row is imported.
            if (imr.ItemType == "選択")
            {
              var result = ConvertItemValuesForSentaku(imr, curValue, itemSelection, drOldVer);

              if (!string.IsNullOrEmpty(result.Shori))
              {
                AddLog(oldTID, newTID, result.Shori, itemID, imr.ItemName, curValue, result.Message);
              }

              switch (result.Reason)
              {
                case SkipReason.Import:
                  break;
                case SkipReason.ValueToSkip:
                case SkipReason.ItemToSkip:
                  continue;
              }
            }

            // Team items in data still at the default version are spread over nendo sub numbers. A
            // null or zero sub number gives one row per distinct nendo among 2015 and
            // SettingDataSet.Nendo, e.g. 2015 and 2016 import the row twice. A sub number from
            // 201500 to 201599 keeps its month but may move to the next nendo.
            if (dataVersion == defaultDataVersion && imr.ItemGroup.Contains("チーム"))
            {
              int releaseNendoForOldTeamData = defaultOldNendo;
              int releaseNendoOfVer = SettingDataSet.Nendo;

              var itemSubNo = drOldVer["itemsubno"];

              if (DBStatic.IsNullOrDBNull(itemSubNo) || (int)itemSubNo == 0)
              {
                subNoList = GetSubNoList(releaseNendoForOldTeamData, releaseNendoOfVer);
              }
              else if ((int)itemSubNo / 100 == releaseNendoForOldTeamData)
              {
                var month = (int)itemSubNo % 100;

                // E.g. 201502 gives [201602], which differs from the original and replaces the sub
                // number. 201505 gives [201505], equal to the original, so subNoList is cleared
                // and the row is imported once as it is.
                subNoList = GetSubNoListWithMonth(month, releaseNendoForOldTeamData);

                //単独の変換値しか得られない場合は変換しない
                if (subNoList.Length == 1 && subNoList[0].Equals((int)itemSubNo))
                {
                  subNoList = null;
                }
              }
              if (subNoList != null && subNoList.Length > 0)
              {
                var dStr = string.Format("→{0} (ItemSubNo)", string.Join(",", subNoList));
                AddLog(oldTID, newTID, "年度情報設定", itemID, imr.ItemName, itemSubNo, dStr);
              }
            }
          }

          // The ID is written into the old row itself and ImportRow copies that row. With several
          // sub numbers, the same old row is changed and copied once per value.
          drOldVer["TaishoushaID"] = newTID;

          if (null == subNoList)
          {
            dtMain.ImportRow(drOldVer);
          }
          else
          {
            foreach (var subNo in subNoList)
            {
              drOldVer["ItemSubNo"] = subNo;
              dtMain.ImportRow(drOldVer);
            }
          }
        }

        // Only Jisseki data at the default version gets the TankaNendo item added for every
        // TaishoushaID that has a Hiyou value.
        if (isJisseki)
        {
          if (dataVersion == defaultDataVersion)
          {
            AppendTankaNendoValues(defaultOldNendo, (JissekiDataSet.JissekiDataTable) dtMain);
          }
        }
      }
      catch (Exception)
      {
        // The caller shows the error and puts back the saved data, so a table left emptied or
        // half filled is neither accepted nor saved.
        throw;
      }
    }

    /// <summary>
    /// Sets TankaNendo to the converted 2015 value for each TaishoushaID that holds a non-empty
    /// Hiyou item. The IDs are collected into an array first, so the table can be changed while
    /// looping.
    /// </summary>
    private void AppendTankaNendoValues(int tankaNendo, JissekiDataSet.JissekiDataTable jisseki)
    {
      var tidList = (from x in jisseki.AsEnumerable() where x.ItemID == (int)JissekiDataSet.JissekiItemID.Hiyou && !string.IsNullOrEmpty(x.ItemValue) select x.TaishoushaID).ToArray();
      foreach (var tid in tidList)
      {
        JissekiDataSet.SetJissekiValue(jisseki, tid, JissekiDataSet.JissekiItemID.TankaNendo, tankaNendo.ToGengouNendo());
      }
      jisseki.AcceptChanges();
      AddLog("", "", "単価基準年度設定", (int)JissekiDataSet.JissekiItemID.TankaNendo, "単価基準年度", tankaNendo.ToGengouNendo(), string.Format("{0:#,0}人の単価基準年度を{1}に設定しました。", tidList.Count(), tankaNendo.ToGengouNendo()));
    }

    /// <summary>
    /// Looks only at the sub numbers of team-ID rows. Any value of 201600 or more, or one from 2015
    /// up to below 201500, marks the data as current: e.g. 2016 or 201604 sets currentDataVersion,
    /// while values such as 0 or 201503 leave the default.
    /// </summary>
    private static void CheckNendo(ref int dataVersion, JissekiDataSet.JissekiDataTable oldJisseki)
    {
      var nendoList = (from x in oldJisseki.AsEnumerable()
                       where TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID)
                       select x.ItemSubNo).Distinct().ToList();

      if (nendoList.Count(x => x >= currentDataVersion || (x >= defaultOldNendo && x < defaultDataVersion)) > 0)
      {
        dataVersion = currentDataVersion;
      }
    }

    /// <summary>
    /// Returns the given nendo values without duplicates, in ascending order, e.g. (2015, 2015)
    /// gives [2015] and (2015, 2016) gives [2015, 2016].
    /// </summary>
    private int[] GetSubNoList(params int[] nendoList)
    {
      //重複削除
      var sortedSubNoList = nendoList.AsEnumerable().Distinct().OrderBy(x => x);
      var subNoList = sortedSubNoList.ToArray();
      return subNoList;
    }

    /// <summary>
    /// Builds sub numbers of the form nendo*100 plus month, moving months 1 to 3 to the next nendo.
    /// Month 2 with 2015 gives 201602; month 5 gives 201505.
    /// </summary>
    private int[] GetSubNoListWithMonth(int month, params int[] nendoList)
    {
      int[] subNoArray;
      var bias = 0;
      if (month >= 1 && month <= 3)
      {
        bias = 1;
      }
      subNoArray = nendoList.AsEnumerable().Distinct().Select(x => (x + bias) * 100 + month).ToArray();
      return subNoArray;
    }

    /// <summary>
    /// Returns the new TaishoushaID for an old one, or null when it cannot be used.
    /// </summary>
    private string GetNewTaishoushaIDCandidate(TaishoushaIDConverterWithChecker conv, string oldTID)
    {
      // Each old ID is converted once and cached, a refused one as null. Later rows of the same
      // participant reuse the cached result and are not checked or logged again.
      if (taishoushaIDConvertTable.ContainsKey(oldTID))
      {
        return taishoushaIDConvertTable[oldTID];
      }
      else
      {
        var newTID = conv.Convert(oldTID); //変換後の対象者IDを取得

        try
        {
          if (newTID == null)
          {
            // conv.ConvertErrorText goes into the log handle to explain the failure.
            AddLog(oldTID, newTID, "変換失敗(" + conv.ConvertErrorText + ")", DBNull.Value, "対象者ID", oldTID, "");
            taishoushaIDConvertTable.Add(oldTID, null);
            return null;
          }
          else
          {
            // A converted ID already held by an earlier old ID is refused. The first old ID met in
            // row order keeps it, and later ones are counted as skipped.
            if (taishoushaIDConvertTable.ContainsValue(newTID))
            {
              AddLog(oldTID, newTID, "変換後ID重複(破棄)", DBNull.Value, "対象者ID", oldTID, "");
              taishoushaIDConvertTable.Add(oldTID, null);
              skippedTaishoushaIDList.Add(oldTID);
              return null;
            }

            //変換済みの旧IDと新ID辞書に追加
            taishoushaIDConvertTable.Add(oldTID, newTID);
            return newTID;
          }
        }
        catch (Exception ex)
        {
          MsgBox.ShowError(ex.Message);
          return null;
        }
      }
    }
    /// <summary>
    /// Applies the bulk conversions written in each ItemMaster row's ImportEvent to the old Jisseki
    /// table, before anything else reads that table. Each [old&gt;new part names an old value and a
    /// list of id=value pairs. Every TaishoushaID with that old value for this item gets the listed
    /// items set at sub number 0, with rows added where missing. The method returns true on every
    /// path.
    /// </summary>
    private bool AdjustItemValues(JissekiDataSet.JissekiDataTable dtOldVer)
    {
      var convertItemMasterRows = GetConvertItemMasterRows();

      if (convertItemMasterRows == null || convertItemMasterRows.Count() == 0)
      {
        return true;
      }

      // E.g. the ImportEvent [1>52=3:53=4 yields old value 1 and the pairs 52=3 and 53=4, and a
      // further [ would start the next rule. The pair pattern ends each value at a colon or a [.
      var metaRegex = new Regex(@"\[(?<OLDVALUE>[^>]+)>(?<NEWVALUE>[^\[]*)");
      var itemValueRegex = new Regex(@"(?<NEWITEMID>\d+)=(?<NEWITEMVALUE>[^:\[]*)");

      foreach (var imr in convertItemMasterRows)
      {
        var cvt = imr.ImportEvent;

        if (metaRegex.IsMatch(cvt))
        {
          var matches = metaRegex.Matches(cvt);

          foreach (Match m in matches)
          {
            var oldValue = m.Groups["OLDVALUE"].Value;
            var itemName = imr.ItemName;
            var itemID = imr.ItemID;

            var convertTargetTaishoushaIDs = GetConvertTargetTaishoushaIDList(dtOldVer, imr, oldValue);

            var newValue = m.Groups["NEWVALUE"].Value;

            var newValueMatches = itemValueRegex.Matches(newValue);

            foreach (Match m2 in newValueMatches)
            {
              var newItemID = int.Parse(m2.Groups["NEWITEMID"].Value);
              var newItemValue = m2.Groups["NEWITEMVALUE"].Value;
              var newItemName = MasterDataSet.Master.ItemMaster.FindByItemID(newItemID) == null ? "<不明>" : MasterDataSet.Master.ItemMaster.FindByItemID(newItemID).ItemName;

              if (convertTargetTaishoushaIDs != null && convertTargetTaishoushaIDs.Count() > 0)
              {
                var addCount = 0;
                var updateCount = 0;
                foreach (var tid in convertTargetTaishoushaIDs)
                {
                  // Only sub number 0 is looked up and added, so the new value lands there
                  // whatever sub numbers the source rows had.
                  var drJ = dtOldVer.FindByTaishoushaIDItemSubNoItemID(tid, 0, newItemID);

                  if (drJ == null)
                  {
                    dtOldVer.AddJissekiRow(tid, newItemID, 0, newItemValue);
                    addCount++;
                  }
                  else
                  {
                    drJ.ItemValue = newItemValue;
                    updateCount++;
                  }
                }
                // Writes one log line per target item, with the add and update counts, or a note
                // that no TaishoushaID had the old value.
                AddLog("", string.Format("[{0}]{1}", newItemID, newItemValue), "項目値一括変換", itemID, itemName, oldValue, string.Format("{0}件追加、{1}件更新", addCount, updateCount));
              }
              else
              {
                AddLog("", string.Format("[{0}]{1}", newItemID, newItemValue), "項目値一括変換", itemID, itemName, oldValue, "変換対象なし");
              }
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Deferred query over the ItemMaster rows with a non-empty ImportEvent; it runs again each
    /// time it is enumerated.
    /// </summary>
    private static EnumerableRowCollection<MasterDataSet.ItemMasterRow> GetConvertItemMasterRows()
    {
      var convertItemMasterRows = from x in MasterDataSet.Master.ItemMaster.AsEnumerable() where !string.IsNullOrEmpty(x.ImportEvent) select x;
      return convertItemMasterRows;
    }

    /// <summary>
    /// Distinct TaishoushaIDs whose row for this item holds exactly oldValue, at any sub number.
    /// The list is materialized, so rows added to the table later do not change it.
    /// </summary>
    private static IEnumerable<string> GetConvertTargetTaishoushaIDList(JissekiDataSet.JissekiDataTable dtOldVer, MasterDataSet.ItemMasterRow itemMasterRow, string oldValue)
    {
      var targetTaishoushaIDs = (from x in dtOldVer.AsEnumerable()
                                 where x.ItemID == itemMasterRow.ItemID && x.ItemValue == oldValue
                                 select x.TaishoushaID).Distinct().ToList();
      return targetTaishoushaIDs;
    }

    /// <summary>
    /// Maps one value onto another item in the target table, using rules of the form
    /// &lt;old+old&gt;id=value. E.g. the rule &lt;1+2&gt;52=3 with value 2 sets item 52 to 3 at the
    /// row's sub number for newTID, adding a row when none exists, and logs it. Returns true when
    /// any rule matched; an empty rule text or value gives false.
    /// </summary>
    private bool AdjustItemValuesMCI(DataTable dtCur, DataRow drOldVer, string oldTID, string newTID, int itemID, string itemName, string curValue, string importEvent)
    {
      var ret = false;

      if (!string.IsNullOrEmpty(importEvent) && !string.IsNullOrEmpty(curValue))
      {
        var r2 = new Regex("<(.+?)>([0-9]+)=([^<]*)");
        if (r2.IsMatch(importEvent))
        {
          var ms = r2.Matches(importEvent);
          if (ms != null && ms.Count > 0)
          {
            ret = false;
            foreach (Match m in ms)
            {
              var oldValues = m.Groups[1].Value;
              var oldValueList = new List<string>(oldValues.Split('+'));
              var newItemID = -1;
              int.TryParse(m.Groups[2].Value, out newItemID);
              var newItemValue = m.Groups[3].Value;

              if (!string.IsNullOrEmpty(curValue))
              {
                if (oldValueList.Contains(curValue))
                {
                  var subno = (int)drOldVer["itemsubno"];
                  var drs = dtCur.Select(string.Format("taishoushaid='{0}' AND itemid={1} AND itemsubno={2}", (newTID ?? "").Replace("'", "''"), newItemID, subno));
                  if (drs != null && drs.Length > 0)
                  {
                    drs[0]["itemvalue"] = newItemValue;
                  }
                  else
                  {
                    // The values are positional, so the target table's columns must be in the
                    // order TaishoushaID, item ID, sub number, value.
                    dtCur.Rows.Add(new object[] { newTID, newItemID, subno, newItemValue });
                  }
                  var imr = MasterDataSet.Master.ItemMaster.FindByItemID(newItemID);
                  var newItemName = imr != null ? imr.ItemName : "<不明>";
                  AddLog(oldTID, newTID, "変換", itemID, itemName, curValue, string.Format("別の項目に値を変換しました。(#{1:D}({0})={2})", newItemName, newItemID, newItemValue));
                  ret = true;
                }
              }
            }
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// Decides in this order. An empty value is kept. A subtype with any "-" old value is skipped
    /// as a whole. A value listed in an entry's old values, split at + or |, is replaced by that
    /// entry's SelectionValue, with the first match winning (old values 2+3 turn a 3 into the
    /// entry's value). A value that is already a current SelectionValue is kept without a log line.
    /// Anything else is skipped.
    /// </summary>
    private ConvertResult ConvertItemValuesForSentaku(MasterDataSet.ItemMasterRow imr, string curValue, EnumerableRowCollection<MasterDataSet.ItemSelectionMasterRow> vSel, DataRow dr)
    {
      if (string.IsNullOrEmpty(curValue))
      {
        return new ConvertResult(SkipReason.Import);
      }
      var itemSelectionRows = vSel.Where(x => x.ItemSubType == imr.ItemSubType);

      if (itemSelectionRows != null && itemSelectionRows.Count() > 0 &&
          itemSelectionRows.Count(x => x.OldVersionSelectionValue == "-") > 0)
      {
        return new ConvertResult(SkipReason.ItemToSkip);
      }

      // The old-value mapping is checked before the current values, so a value that appears in
      // both is converted.
      var foundRows = itemSelectionRows.Where(x => x.OldVersionSelectionValue.Split('+', '|').Contains(curValue));

      if (foundRows != null && foundRows.Count() > 0)
      {
        var newValue = foundRows.First().SelectionValue;
        dr["itemvalue"] = newValue;

        var remarks = string.Format("値を変換して取り込みました。({0}→{1})", curValue, newValue);

        return new ConvertResult(SkipReason.Import, "変換", remarks);
      }

      var versionTableRows = itemSelectionRows.Where(x => x.SelectionValue == curValue);

      if (versionTableRows != null && versionTableRows.Count() > 0)
      {
        return new ConvertResult();
      }

      return new ConvertResult(SkipReason.ValueToSkip);
    }
    #endregion

    #region Process for same versions
    /// <summary>
    /// Makes visible each column whose name contains c&lt;ver&gt;_, e.g. ver 2 shows c2_TeamID,
    /// c2_FileName and c1_c2_Remarks.
    /// </summary>
    private void SetGridColumnsVisiblity(int ver)
    {
      var prefix = string.Format("c{0}_", ver);
      foreach (DataGridViewColumn c in TaishoushaIDGrid.Columns)
      {
        c.Visible = c.Name.Contains(prefix);
      }
    }

    /// <summary>
    /// Adds one row to the eight-column old-version log; the argument order is the table's column
    /// order.
    /// </summary>
    private void AddLog(string oldID, string selected, string newID, string handle, object itemID, object itemName, object itemValue, string remarks)
    {
      convertLogTable.Rows.Add(new[]
                                 {
                                   oldID,
                                   selected,
                                   newID,
                                   handle,
                                   itemID,
                                   itemName,
                                   itemValue,
                                   remarks,
                                 });
    }

    /// <summary>
    /// Adds one row to the three-column merge log. The file is shown as its name followed by its
    /// folder in parentheses, e.g. C:\d\a.dat gives a.dat (C:\d); a blank name gives null.
    /// </summary>
    private void AddLogVer2(string teamID, string fileName, string remarks)
    {
      string fullFileName = null;

      if (!string.IsNullOrWhiteSpace(fileName))
      {
        fullFileName = string.Format("{0} ({1})", Path.GetFileName(fileName), Path.GetDirectoryName(fileName));
      }

      convertLogTable.Rows.Add(new object[]
      {
        teamID,
        fullFileName,
        remarks,
      });
    }

    /// <summary>
    /// Fills the selected column with cSkip's false value, which the designer code sets to "0", so
    /// old-version rows show unchecked.
    /// </summary>
    private void AddLog(string oldID, string newID, string handle, object itemID, object itemName, object itemValue, string remarks)
    {
      AddLog(oldID, cSkip.FalseValue as string, newID, handle, itemID, itemName, itemValue, remarks);
    }

    /// <summary>
    /// Replaces the current rows of every TaishoushaID found in the file. First, all current rows
    /// whose TaishoushaID is among the file's non-empty IDs are deleted and accepted. Then the
    /// file's rows are imported only for IDs in taishoushaIDListToImport, and each other ID is
    /// logged once with its row count. Rows of IDs absent from the file stay as they were. Returns
    /// the team IDs found in the file.
    /// </summary>
    private List<string> ImportSameVersionDataTable(string areaCd, DataTable dtImport, DataTable dtCur, string fileName, HashSet<string> taishoushaIDListToImport)
    {
      var isSameTable = true;
      // A terminal-type ID ending in 1 loses that digit (e.g. 1234561 gives 123456); other IDs are
      // used whole.
      var deleteAreaCd = TeamID.GetIDType(areaCd) == TeamIDType.Terminal && areaCd.Substring(areaCd.Length - 1, 1) == "1" ? areaCd.Substring(0, areaCd.Length - 1) : areaCd;

      var reDelete = new Regex("^" + deleteAreaCd + ".*");

      var teamIDListToOpen = GetTeamIDListToImport(areaCd, dtImport);

      var s = "";

      EnumerableRowCollection<DataRow> rowsToImput;

      if (isSameTable)
      {
        // Pending changes are accepted before the deletes, so the second AcceptChanges removes
        // just the deleted rows.
        dtCur.AcceptChanges();
        // The delete set is every non-empty string ID in the file, which is wider than the allowed
        // set used in the import loop below.
        var importTaishoushaIDList = new HashSet<string>(dtImport.AsEnumerable().Where(x => x["taishoushaid"] is string && !string.IsNullOrEmpty((string)x["taishoushaid"])).GroupBy(x => (string)x["taishoushaid"]).Select(x => x.Key).ToArray());

        var rowsToDelete = dtCur.AsEnumerable().Where(x => x["taishoushaid"] is string && importTaishoushaIDList.Contains((string)x["taishoushaid"]));
        var rowsToDeleteCount = rowsToDelete.Count();

        foreach (var row in rowsToDelete)
        {
          row.Delete();
        }
        dtCur.AcceptChanges();

        var logUpdate = string.Format("{2}テーブルから、対象者IDが一致する {1:#,0}件のレコードを削除しました。", areaCd, rowsToDeleteCount, dtImport.TableName);
        // These reports go through ReportProgress, so the status label is changed on the UI thread
        // and not on this worker thread.
        bulkImportWorker.ReportProgress(0, new ProgressInfo(logUpdate, false, fileName));
        AddLogVer2(areaCd, fileName, logUpdate);

        rowsToImput = dtImport.AsEnumerable();

        s = string.Format("{0:#,0}レコードを取り込みます。", rowsToImput.Count());
      }
      else
      {
        dtCur.AcceptChanges();

        //対象行を削除
        var rowsToDelete = dtCur.AsEnumerable().Where(r => reDelete.IsMatch((string)r["TaishoushaID"]));
        var rowcount = rowsToDelete.Count();

        foreach (var r in rowsToDelete)
        {
          r.Delete();
        }

        var logDelete = string.Format("{2}テーブルから、チームID[{0}]に一致する {1:#,0}件のレコードを削除しました。", areaCd, rowcount, dtImport.TableName);
        bulkImportWorker.ReportProgress(0, new ProgressInfo(logDelete, false, fileName));
        AddLogVer2(areaCd, fileName, logDelete);

        //対象行だけ取込
        rowsToImput = dtImport.AsEnumerable().Where(x => reDelete.IsMatch((string)x["taishoushaid"]));
        var rowsToKeep = dtImport.AsEnumerable().Where(x => !reDelete.IsMatch((string)x["taishoushaid"]));
        var rowsToKeepByTaishoushaIDs = rowsToKeep.GroupBy(x => (string)x["taishoushaid"]).Select(x => new { tid = x.Key, rowcount = x.Count() });
        var rowsToKeepByTaishoushaIDsMsg = String.Join("\r\n", rowsToKeepByTaishoushaIDs.Select(x => string.Format("[{0}] : {1:#,0}レコード", x.tid, x.rowcount)));

        MsgBox.ShowInfo(rowsToKeepByTaishoushaIDsMsg);

        s = string.Format("{0:#,0}レコードを取り込みます。", rowsToImput.Count());

        if (rowsToKeep != null && rowsToKeep.Count() > 0)
        {
          s = string.Format("全{0:#,0}レコードのうち {1}({2:#,0}レコードは、チームID不一致のため取り込みません)", dtImport.Rows.Count, s, rowsToKeep.Count());
        }
      }

      bulkImportWorker.ReportProgress(0, new ProgressInfo(s, false, fileName));

      var wrongTaishoushaIDList = new HashSet<string>();

      // Every row sends one bar step, whether it is imported or not.
      foreach (var row in rowsToImput)
      {
        //対象者IDが一致する場合に取り込む
        var taishoushaID = row["taishoushaid"] as string;

        if (taishoushaID != null && taishoushaIDListToImport.Contains(taishoushaID))
        {
          dtCur.ImportRow(row);
        }
        else
        {
          if (!wrongTaishoushaIDList.Contains(taishoushaID))
          {
            wrongTaishoushaIDList.Add(taishoushaID);
            var wrongIDCount = CountSkippedRowsAsWrongID(rowsToImput, taishoushaID);
            AddLogVer2(taishoushaID, fileName, string.Format("{0}レコードを破棄 (対象者ID={1})", wrongIDCount, taishoushaID));
          }
        }
        bulkImportWorker.ReportProgress(0, new ProgressInfo(true));
      }
      dtCur.AcceptChanges();

      return teamIDListToOpen;
    }

    /// <summary>
    /// Counts the rows with the given ID plus any rows whose TaishoushaID is not a string.
    /// </summary>
    private static int CountSkippedRowsAsWrongID(EnumerableRowCollection<DataRow> rowsToImport, string taishoushaID)
    {
      var wrongIDCount = rowsToImport.Where(x => !(x["taishoushaid"] is string) || (string)x["taishoushaid"] == taishoushaID).Count();
      return wrongIDCount;
    }

    /// <summary>
    /// Distinct team IDs from the file's TaishoushaIDs, dropping IDs that have none, sorted
    /// shortest first and then by text, e.g. 12, 123, 124.
    /// </summary>
    private static List<string> GetTeamIDListToImport(string teamIDToOpen, DataTable dtImport)
    {
      var teamFound =
        dtImport.AsEnumerable().Where(x => TaishoushaID.GetTeamID((string)x["TaishoushaID"]) != null)
          .Select(x => TaishoushaID.GetTeamID((string)x["TaishoushaID"]))
          .GroupBy(x => x)
          .Select(x => x.Key)
          .OrderBy(x => x.Length)
          .ThenBy(x => x);

      var list = new List<string>(teamFound);
      return list;
    }

    /// <summary>
    /// Puts teamIDToOpen first, then removes any later entry that starts with an earlier one. E.g.
    /// opening 12 with [123, 1234, 45] gives [12, 123, 1234, 45] and then [12, 45]. The final
    /// remove and insert keep teamIDToOpen at the head.
    /// </summary>
    private static List<string> GetTeamIDListToDelete(string teamIDToOpen, List<string> teamIDToImport)
    {
      var list = new List<string>(teamIDToImport);

      if (list.Contains(teamIDToOpen))
      {
        list.Remove(teamIDToOpen);
      }

      list.Insert(0, teamIDToOpen);

      // list.Count() is read again on each pass because entries are removed inside the loop. j
      // advances only when nothing was removed at j.
      for (var i = 0; i < list.Count(); i++)
      {
        var j = i + 1;

        while (j < list.Count())
        {
          if (list[j].StartsWith(list[i]))
          {
            list.RemoveAt(j);
          }
          else
          {
            j++;
          }
        }
      }

      if (list.Contains(teamIDToOpen))
      {
        list.Remove(teamIDToOpen);
      }

      list.Insert(0, teamIDToOpen);
      return list;
    }

    private void ShowDetailCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      SetLogLevel();
    }

    /// <summary>
    /// Grows or shrinks the form by the grid height plus the margins between grid and bar (240 plus
    /// margins of 3 and 3 is 246 pixels), and shows or hides the grid to match.
    /// </summary>
    private void SetLogLevel()
    {
      const int gridActualHeight = 240;
      var gridLogHeight = gridActualHeight + TaishoushaIDGrid.Margin.Bottom + progressBar1.Margin.Top;

      if (!ShowDetailCheckBox.Checked)
      {
        Height -= gridLogHeight;
        TaishoushaIDGrid.Visible = false;

        ShowDetailCheckBox.Text = "詳細な内容を表示▼";
      }
      else
      {
        ShowDetailCheckBox.Text = "詳細な内容を非表示▲";
        Height += gridLogHeight;
        TaishoushaIDGrid.Visible = true;
        TaishoushaIDGrid.Height = gridActualHeight;
      }
    }

    /// <summary>
    /// ファイルのドロップで受け取る
    /// </summary>
    private void ImportOtherAreaDataPanel_DragDrop(object sender, DragEventArgs e)
    {
      // Dropped paths may be files or folders. GetFileList walks folders and keeps only names
      // matching the data file patterns, and the result goes to confirmWorker just as in a
      // button-started merge.
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        //ドロップされたすべてのファイル名を取得
        var fileName = e.Data.GetData(DataFormats.FileDrop, false) as string[];

        var fileNames = GetFileList(fileName);

        var list = new List<SameVersionDataImportInfo>();

        foreach (var fn in fileNames)
        {
          var info = new SameVersionDataImportInfo(fn);
          list.Add(info);
        }
        confirmWorker.RunWorkerAsync(list);
      }
    }

    /// <summary>
    /// Accepts only file drops, shown as a copy.
    /// </summary>
    private void ImportOtherAreaDataPanel_DragEnter(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// A file to merge together with the team ID read from its name, or null when the name matches
    /// neither pattern.
    /// </summary>
    public class SameVersionDataImportInfo
    {
      public string EncTeamID;
      public string FileName;

      public SameVersionDataImportInfo(string encTeamID, string fileName)
      {
        EncTeamID = encTeamID;
        FileName = fileName;
      }

      public SameVersionDataImportInfo(string fileName)
        : this(GetTeamID(fileName), fileName)
      {
      }

      /// <summary>
      /// The two accepted file-name shapes, with the literal text before or after the team ID
      /// digits. The digit pattern comes from Extensions.GetRegexRangeStringForNumber for
      /// TeamID.WholeIDLength.
      /// </summary>
      private static Regex[] reFileName = new[]
      {
        new Regex(string.Format(@"^実績-(?<teamid>{0}).dat", Extensions.GetRegexRangeStringForNumber(TeamID.WholeIDLength)), RegexOptions.IgnoreCase),
        new Regex(string.Format(@"^(?<teamid>{0})-実績.dat", Extensions.GetRegexRangeStringForNumber(TeamID.WholeIDLength)), RegexOptions.IgnoreCase)
      };

      /// <summary>
      /// Uses only the file name, not the folder. The first pattern that matches supplies the
      /// captured team ID.
      /// </summary>
      public static string GetTeamID(string fileName)
      {
        var f = Path.GetFileName(fileName);

        foreach (var r in reFileName)
        {
          if (r.IsMatch(f))
          {
            var teamID = r.Match(f).Groups["teamid"].Value;
            return teamID;
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Collects the matching files and asks the user to confirm their count. Returns at once when
    /// nothing matches or the answer is not OK.
    /// </summary>
    public void ImportDATFiles(string[] fileNames)
    {
      var fList = GetFileList(fileNames);

      if (fList == null || fList.Count == 0)
      {
        return;
      }
      else if (MsgBox.ShowConfirm(string.Format("{0:#,0}個のファイルを取り込み、統合します。", fList.Count), MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK)
      {
        return;
      }
    }
    /// <summary>
    /// Expands each given path into a flat list of matching data files.
    /// </summary>
    private List<string> GetFileList(string[] fileNames)
    {
      //ドロップされたのがファイルかフォルダー化を取得し配下のdatファイルだけに限定したリストを返す
      var fileList = new List<string>();
      foreach (var fileName in fileNames)
      {
        GetFileList(fileList, fileName);
      }
      return fileList;
    }

    /// <summary>
    /// The same name shapes as in SameVersionDataImportInfo, but anchored at the end so only whole
    /// names qualify; used to filter dropped files.
    /// </summary>
    private static Regex[] reFileName = new[]
    {
      new Regex(string.Format("^実績-{0}.dat$", Extensions.GetRegexRangeStringForNumber(TeamID.WholeIDLength)), RegexOptions.IgnoreCase),
      new Regex(string.Format(@"^{0}-実績.dat$", Extensions.GetRegexRangeStringForNumber(TeamID.WholeIDLength)), RegexOptions.IgnoreCase)
    };

    /// <summary>
    /// A folder is walked with all its subfolders. A file is added when its name matches either
    /// pattern. A path that is neither is ignored.
    /// </summary>
    private void GetFileList(List<string> list, string fileName)
    {

      if (Directory.Exists(fileName))
      {
        //ドロップされたのがディレクトリだったら、配下のファイルを取得する
        var loop = Directory.GetFiles(fileName, "*",SearchOption.AllDirectories);
        foreach (var l in loop)
        {
          GetFileList(list, l);
        }
      }
      else
        if (File.Exists(fileName))
      {
        //ドロップされたのがファイルだったら、そのまま使う
        foreach (var r in reFileName)
        {
          if (r.IsMatch(Path.GetFileName(fileName)))
          {
            list.Add(fileName);
            return;
          }
        }
      }
    }

    /// <summary>
    /// A progress message from the merge worker. Its flags tell bulkImportWorker_ProgressChanged
    /// which of range, status and step to apply, and each constructor sets only the flags for the
    /// fields it fills.
    /// </summary>
    public class ProgressInfo
    {
      public int Min;
      public int Max;

      public string Status;
      public string FileName;

      public bool SetRange = false;
      public bool IncreaseValue = false;
      public bool ChangeStatus = false;

      public ProgressInfo(int min, int max)
      {
        SetRange = true;
        Min = min;
        Max = max;
      }

      public ProgressInfo(string status, bool increaseValue, string fileName)
      {
        ChangeStatus = true;
        Status = status;
        IncreaseValue = increaseValue;
        FileName = fileName;
      }

      public ProgressInfo(int min, int max, string status)
      {
        SetRange = true;
        Min = min;
        Max = max;
        ChangeStatus = true;
        Status = status;
      }

      public ProgressInfo(bool increaseValue)
      {
        IncreaseValue = increaseValue;
      }
    }

    /// <summary>
    /// 同一バージョンのデータを統合する
    /// </summary>
    /// <param name="importFiles"></param>
    /// <returns></returns>
    private List<string> ImportSameVersionData(IEnumerable<SameVersionDataImportInfo> importFiles)
    {
      // Runs on bulkImportWorker's thread. Each file is checked against this PC's AreaID, loaded
      // with its own team ID and checked for IDs without a team. Its tables, except Taishousha,
      // are then merged into the master tables. A failure in one file is logged and the loop moves
      // on to the next. Returns the distinct team IDs found across the merged files.
      var retImportTeamList = new List<string>();

      foreach (var f in importFiles)
      {
        var encTeamID = f.EncTeamID ?? "";
        var fileName = f.FileName;

        // The info object itself is reported, which updates the status and adds one bar step for
        // this file.
        bulkImportWorker.ReportProgress(0, f);

        var teamIDTypeToOpen = TeamID.GetIDType(encTeamID);
        var teamIDTypeToImport = TeamID.GetIDType(SettingDataSet.AreaID);

        // A team-type or terminal-type own ID can only merge data of the same team, compared
        // through GetTeamIDForTeamJouhou. Any other kind of own ID accepts only IDs at least as
        // long that start with it, e.g. own 12 takes 123 but not 1 or 45.
        if (teamIDTypeToImport == TeamIDType.Team || teamIDTypeToImport == TeamIDType.Terminal)
        {
          if (TeamID.GetTeamIDForTeamJouhou(encTeamID, TeamIDType.Team) !=
              TeamID.GetTeamIDForTeamJouhou(SettingDataSet.AreaID, TeamIDType.Team))
          {
            AddLogVer2(encTeamID, fileName, "【×】異なるチームの情報を統合することはできません。");
            continue;
          }
        }
        else
        {
          if (SettingDataSet.AreaID.Length > (encTeamID ?? "").Length)
          {
            AddLogVer2(encTeamID, fileName, "【×】自チームより上位のチームのデータを統合することはできません。");
            continue;
          }
          else
              if (!encTeamID.StartsWith(SettingDataSet.AreaID))
          {
            AddLogVer2(encTeamID, fileName, "【×】異なるチームの情報を統合することはできません。");
            continue;
          }
        }

        var tempJissekiDataSet = new JissekiDataSet();

        try
        {
          // The file's own team ID, read from its name, is used to load it. A false result is
          // logged as a wrong ID or a damaged file.
          var result = JissekiDataSet.LoadJisseki(encTeamID, tempJissekiDataSet, fileName);

          if (!result)
          {
            AddLogVer2(encTeamID, fileName, "【×】チームIDが間違っているか、ファイルが破損している可能性があります。");
            continue;
          }
          AddLogVer2(encTeamID, fileName, "【○】ファイルの復号化に成功しました。");

          bool multiTeamCheck, multiTerminalCheck, dataWithWrongIDExist;

          // Only the missing-team flag is acted on here, since the file's ID was already matched
          // to the own team above.
          var groupedIDList = MultiTeamCheckSameVersion(tempJissekiDataSet, out multiTeamCheck, out multiTerminalCheck, out dataWithWrongIDExist);

          string teams, errorTeams;

          GenerateTeamLists(groupedIDList, out teams, out errorTeams);

          if (dataWithWrongIDExist)
          {
            var dlgResult = MsgBox.ShowConfirm(string.Format("不正なチームIDを持つデータが存在します。\r\n不正なチームIDを持つデータは取り込まれません。\r\nよろしいですか？\r\n\r\n<不正なチームID(対象者ID)>\r\n{0}\r\n\r\n<取り込まれるチームID>\r\n{1}", errorTeams, teams), MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (dlgResult == DialogResult.Cancel)
            {
              continue;
            }
          }

          var taishoushaIDListToImport = GetTaishoushaIDListToImport(groupedIDList);

          foreach (DataTable dt in tempJissekiDataSet.Tables)
          {
            // Compared without regard to case, so any casing of Taishousha is skipped; that table
            // is rebuilt when the worker completes.
            if (dt.TableName.Equals("Taishousha", StringComparison.CurrentCultureIgnoreCase))
              continue;

            var dtMain = JissekiDataSet.Master.Tables[dt.TableName];

            if (dtMain != null)
            {
              var imported = ImportSameVersionDataTable(encTeamID, dt, dtMain, fileName, taishoushaIDListToImport);
              AddLogVer2(encTeamID, fileName, string.Format("{0}テーブルを取り込みました。({1:#,0}レコード)", dtMain.TableName, dt.Rows.Count));
              dtMain.AcceptChanges();

              foreach (var i in imported)
              {
                if (!retImportTeamList.Contains(i))
                {
                  retImportTeamList.Add(i);
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          AddLogVer2(encTeamID, fileName, ex.Message);
          MsgBox.ShowError(ex.Message);
        }
      }

      return retImportTeamList;
    }

    /// <summary>
    /// Flattens the valid groups into a set of TaishoushaIDs, leaving out the null-key group.
    /// </summary>
    private static HashSet<string> GetTaishoushaIDListToImport(IEnumerable<IGrouping<string, IGrouping<string, string>>> teamList)
    {
      HashSet<string> taishoushaIDList = new HashSet<string>();
      foreach (var team in teamList)
      {
        if (team.Key != null)
        {
          foreach (var terminal in team)
          {
            foreach (var entry in terminal)
            {
              taishoushaIDList.Add(entry);
            }
          }
        }
      }
      return taishoushaIDList;
    }

    /// <summary>
    /// Same grouping as MultiTeamCheck, but it uses TaishoushaID.GetTeamID and a prefix one shorter
    /// than TeamID.WholeIDLength, e.g. 6 characters for a length of 7.
    /// </summary>
    private static IEnumerable<IGrouping<string, IGrouping<string, string>>> MultiTeamCheckSameVersion(JissekiDataSet js, out bool multiTeamCheck, out bool multiTerminalCheck, out bool dataWithWrongIDExist)
    {
      var taishoushaIDList = js.Jisseki.AsEnumerable().Select(x => x.TaishoushaID).Distinct();
      var wholeIDLengthWithoutTerminalCd = TeamID.WholeIDLength - 1;
      var teamsGroup = taishoushaIDList.GroupBy(x => TaishoushaID.GetTeamID(x));
      var groupedIDList = teamsGroup.GroupBy(x => {
        return x.Key == null ? null : (x.Key.Length <= wholeIDLengthWithoutTerminalCd ? x.Key : x.Key.Substring(0, wholeIDLengthWithoutTerminalCd));
      });

      var correctIDList = groupedIDList.Where(x => x.Key != null);
      multiTeamCheck = correctIDList != null && correctIDList.Count() > 1;
      multiTerminalCheck = correctIDList != null && !multiTeamCheck && correctIDList.Any(x => x.Count() > 1);
      dataWithWrongIDExist = groupedIDList != null && correctIDList != null && groupedIDList.Count() != correctIDList.Count();
      return groupedIDList;
    }
    #endregion


    /// <summary>
    /// Handles three kinds of report. The file list resets the bar with two extra steps for the
    /// completion stages. A single file shows its name and adds a step. A ProgressInfo applies the
    /// parts it flags. Steps never pass Maximum.
    /// </summary>
    private void bulkImportWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (e.UserState is List<SameVersionDataImportInfo>)
      {
        statusLabel.Text = "統合処理を開始中...";
        progressBar1.Minimum = 0;
        progressBar1.Value = 0;
        progressBar1.Maximum = ((List<SameVersionDataImportInfo>)e.UserState).Count + 2;
        Refresh();
      }
      else if (e.UserState is SameVersionDataImportInfo)
      {
        var info = e.UserState as SameVersionDataImportInfo;
        statusLabel.Text = string.Format("チームID:{0} 統合中...({1})", info.EncTeamID, info.FileName);
        if (progressBar1.Value < progressBar1.Maximum)
        {
          progressBar1.Value += 1;
        }
        Refresh();
      }
      else if (e.UserState is ProgressInfo)
      {
        var info = e.UserState as ProgressInfo;

        if (info.IncreaseValue)
        {
          if (progressBar1.Value < progressBar1.Maximum)
          {
            progressBar1.Value += 1;
          }
        }
        if (info.ChangeStatus)
        {
          statusLabel.Text = info.Status;
          Refresh();
        }
        if (info.SetRange)
        {
          progressBar1.Minimum = info.Min;
          progressBar1.Maximum = info.Max;
        }
      }
    }

    /// <summary>
    /// Reports the list first so the bar is sized before any file is read. If a cancellation has
    /// been requested by then, the merge is skipped.
    /// </summary>
    private void bulkImportWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      var fileNames = e.Argument as List<SameVersionDataImportInfo>;

      bulkImportWorker.ReportProgress(-1, fileNames);

      if (bulkImportWorker.CancellationPending)
      {
        e.Cancel = true;
      }
      else
      {
        var retImportTeamList = ImportSameVersionData(fileNames);
        e.Result = retImportTeamList;
      }
    }

    /// <summary>
    /// Runs on the UI thread after the merge. It rebinds the log grid, rebuilds Taishousha from
    /// Jisseki, recalculates Hiyou for the returned team IDs and saves. Completion is shown only
    /// when some team was merged.
    /// </summary>
    private void bulkImportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (TaishoushaIDGrid.DataSource == null)
      {
        TaishoushaIDGrid.DataSource = convertLogTable;
      }

      statusLabel.Text = @"対象者情報を検索中...";
      if (progressBar1.Value < progressBar1.Maximum)
      {
        progressBar1.Value += 1;
      }

      Refresh();

      JissekiDataSet.Master.Taishousha.Clear();
      JissekiDataSet.Master.Taishousha.Merge(JissekiDataSet.GetTaishoushaMaster(JissekiDataSet.Master.Jisseki));

      TaishoushaIDGrid.AutoGenerateColumns = false;
      TaishoushaIDGrid.DataSource = convertLogView;
      SetGridColumnsVisiblity(2);

      statusLabel.Text = @"費用を再計算中...";
      if (progressBar1.Value < progressBar1.Maximum)
      {
        progressBar1.Value += 1;
      }

      Refresh();

      var retIDList = e.Result as List<string>;

      foreach (var teamID in (List<string>)e.Result)
      {
        // Recalculates for team IDs shorter than the full length, or full-length ones whose
        // terminal part is not 1. GetTaishoushaIDListInTeam reads the Taishousha table rebuilt
        // just above.
        if (teamID.Length < TeamID.WholeIDLength ||
           (teamID.Length == TeamID.WholeIDLength && TeamID.GetPart(teamID, TeamIDType.Terminal) != "1"))
        {
          var idList = GetTaishoushaIDListInTeam(teamID);
          RecalcHiyou(idList);
          AddLogVer2(teamID, "", string.Format("{1:#,0}人の費用の再計算を行いました。", teamID, idList.Count));
        }
      }

      statusLabel.Text = @"データを保存中...";
      Refresh();

      JissekiDataSet.SaveJisseki();

      if (progressBar1.Value < progressBar1.Maximum)
      {
        progressBar1.Value += 1;
      }

      Refresh();

      if (retIDList != null && retIDList.Count > 0)
      {
        statusLabel.Text = @"取込を完了しました。";
        MsgBox.ShowInfo("取込を完了しました。");
      }
      else
      {
        statusLabel.Text = @"";
      }

      TaishoushaIDGrid.DataSource = convertLogView;
      SetGridColumnsVisiblity(2);
    }

    /// <summary>
    /// TaishoushaIDs in the master Taishousha table that start with the team ID, so 123 also takes
    /// IDs beginning 1234.
    /// </summary>
    private static List<string> GetTaishoushaIDListInTeam(string teamID)
    {
      var taishoushaIDs = new List<string>((from t in JissekiDataSet.Master.Taishousha.AsEnumerable()
                                            where t.TaishoushaID.StartsWith(teamID)
                                            select t.TaishoushaID).ToList());
      return taishoushaIDs;
    }
    
    /// <summary>
    /// Computes Hiyou for each TaishoushaID and stores it at sub number 0. A blank Status means
    /// success, and the total is rounded to one decimal with grouping (12345.67 becomes 12,345.7).
    /// Otherwise the status text itself is stored and logged as a failure.
    /// </summary>
    private void RecalcHiyou(List<string> idList)
    {
      var kc = new HiyouKeisan();

      foreach (var tid in idList)
      {
        var hiyouResult = kc.Calc(tid);
        string hiyouGoukeiString;
        if (hiyouResult.Status == "")
        {
          hiyouGoukeiString = Math.Round(hiyouResult.HiyouGoukei, 1).ToString("#,0.0");
        }
        else
        {
          hiyouGoukeiString = hiyouResult.Status;

          AddLogVer2(tid, "", string.Format("× 費用計算ができませんでした。({0})", hiyouGoukeiString));
        }

        JissekiDataSet.SetJissekiValue(JissekiDataSet.Master.Jisseki, tid, JissekiDataSet.JissekiItemID.Hiyou, 0, hiyouGoukeiString);
        Debug.WriteLine("{0}={1}", tid, hiyouGoukeiString);
      }
    }

    /// <summary>
    /// Runs on the UI thread, so the dialog can be shown here. For one file it asks with the file
    /// name and team ID and fills the team box; for several it asks with the count. On OK a new
    /// three-column log table is made before the merge starts. Cancel asks a running merge to stop.
    /// </summary>
    private void confirmWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      var fileNames = e.UserState as List<SameVersionDataImportInfo>;

      if (fileNames == null || fileNames.Count == 0)
      {
        return;
      }

      var dlgResult = DialogResult.Cancel;

      if (fileNames.Count == 1)
      {
        Activate();
        otherAreaTeamIDBox.Text = fileNames[0].EncTeamID;
        dlgResult = MsgBox.ShowConfirm(string.Format("ファイル '{0}' を\r\n地域ID {1} で統合します。", fileNames[0].FileName, fileNames[0].EncTeamID), MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
      }
      else
      {
        Activate();
        dlgResult = MsgBox.ShowConfirm(string.Format("{0}件のファイルを統合します。", fileNames.Count), MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
      }



      switch (dlgResult)
      {
        case DialogResult.OK:
          // If a merge is already running, this list is not queued: confirming asks that merge to
          // cancel, and its log stays as it is, since the merge still writes to it.
          if (!bulkImportWorker.IsBusy)
          {
            SetGridColumnsVisiblity(2);

            convertLogTable = new DataTable();

            convertLogTable.Columns.AddRange(new[]
                                          {
                                            new DataColumn("teamid", typeof (string)),
                                            new DataColumn("filename", typeof (string)),
                                            new DataColumn("remarks", typeof (string)),
                                          });

            convertLogView = new DataView(convertLogTable);
            TaishoushaIDGrid.AutoGenerateColumns = false;
            TaishoushaIDGrid.DataSource = null;

            bulkImportWorker.RunWorkerAsync(fileNames);
          }
          else
          {
            bulkImportWorker.CancelAsync();
          }
          break;

        case DialogResult.Cancel:
          bulkImportWorker.CancelAsync();
          break;
      }
    }

    /// <summary>
    /// Only relays the list to the UI thread through ReportProgress.
    /// </summary>
    private void confirmWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      confirmWorker.ReportProgress(100, e.Argument);
    }

    private void confirmWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
    }

    private void statusLabel_MouseDoubleClick(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// A right-button double click opens the log in a separate window, showing the full view.
    /// </summary>
    private void TaishoushaIDGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Right)
      {
        var dlg = new ImportLogForm(this, convertLogView, TaishoushaIDGrid);
        dlg.Show();
      }
    }

    /// <summary>
    /// When IsTougouMode reports true, the old-version panel is disabled.
    /// </summary>
    private void ImportForm_Load(object sender, EventArgs e)
    {      
      if (SettingDataSet.IsTougouMode())
      {
        ImportVer1DataPanel.Enabled = false;
      }
      TaishoushaIDGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    /// <summary>
    /// Colors a row by the markers in its cells. Any cell holding the cross marker makes the row
    /// yellow with red selection, and it wins over the circle marker because the scan stops there.
    /// A circle alone makes the row blue. A row with neither marker has its style set to null.
    /// </summary>
    private void TaishoushaIDGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      var dgv = (DataGridView)sender;
      var i = e.RowIndex;

      if (i >= 0)
      {
        var hasCross = false;
        var hasCircle = false;

        var row = ((DataGridView)sender).Rows[i];
        foreach (DataGridViewCell cell in row.Cells)
        {
          var v = cell.Value;

          if (v is string)
          {
            if (((string)v).Contains("【×】"))
            {
              hasCross = true;
              break;
            }
            else if (((string)v).Contains("【○】"))
            {
              hasCircle = true;
            }
          }
        }

        if (hasCross || hasCircle)
        {
          if (row.DefaultCellStyle == null)
          {
            row.DefaultCellStyle = dgv.DefaultCellStyle.Clone();
          }

          if (hasCross)
          {
            row.DefaultCellStyle.BackColor = Color.Yellow;

            row.DefaultCellStyle.SelectionBackColor = Color.Red;
            row.DefaultCellStyle.SelectionForeColor = Color.Yellow;
          }
          else
          {
            row.DefaultCellStyle.BackColor = Color.White;
            row.DefaultCellStyle.ForeColor = Color.Blue;

            row.DefaultCellStyle.SelectionBackColor = Color.Blue;
            row.DefaultCellStyle.SelectionForeColor = Color.White;
          }
        }
        else
        {
          row.DefaultCellStyle = null;
        }
      }
    }

    #region Windows Form Designer generated code

    private IContainer components = null;

    private TableLayoutPanel ImportVer1DataPanel;
    private Label label8;
    private Label label5;
    private Label label6;
    private TextBoxEx ver1DataAreaCdBox;
    private TextBoxEx fileNameTextBox;
    private TableLayoutPanel ImportOtherAreaDataPanel;
    private Label label2;
    private Label label3;
    private ExecButtonBase mergeDataButton;
    private TextBoxEx textBoxEx5;
    private TabControl ImportModeTab;
    private TabPage tabPage1;
    private TabPage tabPage2;
    private Button FileSelectButton1;
    private Button FileSelectButton2;
    private TeamIDBox otherAreaTeamIDBox;
    private TeamIDBox myTeamIDBox;
    private ExecButtonBase importPreviousVersionDataButton;
    private ASSJKDataGridView TaishoushaIDGrid;
    private ProgressBar progressBar1;
    /// <summary>
    /// Declared new, hiding the form's own CancelButton property; the designer code sets
    /// ClickToClose on it.
    /// </summary>
    private new ExecButtonBase CancelButton;
    private CheckBox ShowDetailCheckBox;
    /// <summary>
    /// Runs the merge on a background thread and reports progress and completion back to the form.
    /// </summary>
    private BackgroundWorker bulkImportWorker;
    private Label statusLabel;
    /// <summary>
    /// Used only to pass the file list from the caller to the UI thread's ProgressChanged handler,
    /// where the merge is confirmed.
    /// </summary>
    private BackgroundWorker confirmWorker;
    private DataGridViewTextBoxColumn c1_OldID;
    /// <summary>
    /// Bound to the log's selected column; its TrueValue and FalseValue strings are 1 and 0.
    /// </summary>
    private DataGridViewCheckBoColumnEx cSkip;
    private DataGridViewTextBoxColumn c1_NewID;
    private DataGridViewTextBoxColumn c1_Handle;
    private DataGridViewTextBoxColumn c1_ItemID;
    private DataGridViewTextBoxColumn c1_ItemName;
    private DataGridViewTextBoxColumn c1_ItemValue;
    private DataGridViewTextBoxColumn c2_TeamID;
    private DataGridViewTextBoxColumn c2_FileName;
    private DataGridViewTextBoxColumn c1_c2_Remarks;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls. Each grid column is tied to a log column through DataPropertyName: c1_
    /// columns to the eight-column log, c2_ columns to the three-column log, and the remarks column
    /// to both. The grid starts hidden, and the merge tab's panel and controls accept file drops.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      var columnHeadersStyle = new DataGridViewCellStyle();
      var defaultCellStyle = new DataGridViewCellStyle();
      var rowHeadersStyle = new DataGridViewCellStyle();
      ImportVer1DataPanel = new TableLayoutPanel();
      label8 = new Label();
      label5 = new Label();
      label6 = new Label();
      ver1DataAreaCdBox = new TextBoxEx();
      importPreviousVersionDataButton = new ExecButtonBase();
      fileNameTextBox = new TextBoxEx();
      FileSelectButton1 = new Button();
      myTeamIDBox = new TeamIDBox();
      ImportOtherAreaDataPanel = new TableLayoutPanel();
      FileSelectButton2 = new Button();
      label2 = new Label();
      label3 = new Label();
      mergeDataButton = new ExecButtonBase();
      textBoxEx5 = new TextBoxEx();
      otherAreaTeamIDBox = new TeamIDBox();
      ImportModeTab = new TabControl();
      tabPage1 = new TabPage();
      tabPage2 = new TabPage();
      TaishoushaIDGrid = new ASSJKDataGridView(components);
      c1_OldID = new DataGridViewTextBoxColumn();
      cSkip = new DataGridViewCheckBoColumnEx();
      c1_NewID = new DataGridViewTextBoxColumn();
      c1_Handle = new DataGridViewTextBoxColumn();
      c1_ItemID = new DataGridViewTextBoxColumn();
      c1_ItemName = new DataGridViewTextBoxColumn();
      c1_ItemValue = new DataGridViewTextBoxColumn();
      c2_TeamID = new DataGridViewTextBoxColumn();
      c2_FileName = new DataGridViewTextBoxColumn();
      c1_c2_Remarks = new DataGridViewTextBoxColumn();
      progressBar1 = new ProgressBar();
      CancelButton = new ExecButtonBase();
      ShowDetailCheckBox = new CheckBox();
      bulkImportWorker = new BackgroundWorker();
      statusLabel = new Label();
      confirmWorker = new BackgroundWorker();
      ImportVer1DataPanel.SuspendLayout();
      ImportOtherAreaDataPanel.SuspendLayout();
      ImportModeTab.SuspendLayout();
      tabPage1.SuspendLayout();
      tabPage2.SuspendLayout();
      ((ISupportInitialize)TaishoushaIDGrid).BeginInit();
      SuspendLayout();
      // 
      // ImportVer1DataPanel
      // 
      ImportVer1DataPanel.AutoSize = true;
      ImportVer1DataPanel.ColumnCount = 5;
      ImportVer1DataPanel.ColumnStyles.Add(new ColumnStyle());
      ImportVer1DataPanel.ColumnStyles.Add(new ColumnStyle());
      ImportVer1DataPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 148F));
      ImportVer1DataPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      ImportVer1DataPanel.ColumnStyles.Add(new ColumnStyle());
      ImportVer1DataPanel.Controls.Add(label8, 0, 2);
      ImportVer1DataPanel.Controls.Add(label5, 0, 0);
      ImportVer1DataPanel.Controls.Add(label6, 0, 1);
      ImportVer1DataPanel.Controls.Add(ver1DataAreaCdBox, 1, 1);
      ImportVer1DataPanel.Controls.Add(importPreviousVersionDataButton, 3, 1);
      ImportVer1DataPanel.Controls.Add(fileNameTextBox, 1, 0);
      ImportVer1DataPanel.Controls.Add(FileSelectButton1, 4, 0);
      ImportVer1DataPanel.Controls.Add(myTeamIDBox, 1, 2);
      ImportVer1DataPanel.Dock = DockStyle.Top;
      ImportVer1DataPanel.Location = new Point(3, 3);
      ImportVer1DataPanel.Name = "ImportVer1DataPanel";
      ImportVer1DataPanel.RowCount = 4;
      ImportVer1DataPanel.RowStyles.Add(new RowStyle());
      ImportVer1DataPanel.RowStyles.Add(new RowStyle());
      ImportVer1DataPanel.RowStyles.Add(new RowStyle());
      ImportVer1DataPanel.RowStyles.Add(new RowStyle());
      ImportVer1DataPanel.Size = new Size(905, 79);
      ImportVer1DataPanel.TabIndex = 0;
      // 
      // label8
      // 
      label8.AutoSize = true;
      label8.Dock = DockStyle.Left;
      label8.Location = new Point(3, 54);
      label8.Name = "label8";
      label8.Size = new Size(79, 25);
      label8.TabIndex = 7;
      label8.Text = "チームID(Ver.2)";
      label8.TextAlign = ContentAlignment.MiddleLeft;
      label8.Visible = false;
      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Dock = DockStyle.Left;
      label5.Location = new Point(3, 0);
      label5.Name = "label5";
      label5.Size = new Size(51, 29);
      label5.TabIndex = 0;
      label5.Text = "ファイル名";
      label5.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // label6
      // 
      label6.AutoSize = true;
      label6.Dock = DockStyle.Left;
      label6.Location = new Point(3, 29);
      label6.Name = "label6";
      label6.Size = new Size(79, 25);
      label6.TabIndex = 3;
      label6.Text = "チームID(Ver.2)";
      label6.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // ver1DataAreaCdBox
      // 
      ver1DataAreaCdBox.Dock = DockStyle.Left;
      ver1DataAreaCdBox.Location = new Point(88, 32);
      ver1DataAreaCdBox.Name = "ver1DataAreaCdBox";
      ver1DataAreaCdBox.Size = new Size(93, 19);
      ver1DataAreaCdBox.TabIndex = 4;
      ver1DataAreaCdBox.WaterMarkFont = null;
      ver1DataAreaCdBox.WaterMarkText = null;
      // 
      // importPreviousVersionDataButton
      // 
      ImportVer1DataPanel.SetColumnSpan(importPreviousVersionDataButton, 2);
      importPreviousVersionDataButton.Dock = DockStyle.Right;
      importPreviousVersionDataButton.Location = new Point(722, 32);
      importPreviousVersionDataButton.Name = "importPreviousVersionDataButton";
      ImportVer1DataPanel.SetRowSpan(importPreviousVersionDataButton, 2);
      importPreviousVersionDataButton.Size = new Size(180, 44);
      importPreviousVersionDataButton.TabIndex = 9;
      importPreviousVersionDataButton.Text = "取込";
      importPreviousVersionDataButton.UseVisualStyleBackColor = true;
      importPreviousVersionDataButton.Click += new EventHandler(importPreviousVersionDataButton_Click);
      // 
      // fileNameTextBox
      // 
      ImportVer1DataPanel.SetColumnSpan(fileNameTextBox, 3);
      fileNameTextBox.Dock = DockStyle.Fill;
      fileNameTextBox.Location = new Point(88, 3);
      fileNameTextBox.Name = "fileNameTextBox";
      fileNameTextBox.Size = new Size(763, 19);
      fileNameTextBox.TabIndex = 1;
      fileNameTextBox.WaterMarkFont = null;
      fileNameTextBox.WaterMarkText = null;
      // 
      // FileSelectButton1
      // 
      FileSelectButton1.AutoSize = true;
      FileSelectButton1.Location = new Point(857, 3);
      FileSelectButton1.Name = "FileSelectButton1";
      FileSelectButton1.Size = new Size(45, 23);
      FileSelectButton1.TabIndex = 2;
      FileSelectButton1.Text = "参照...";
      FileSelectButton1.UseVisualStyleBackColor = true;
      FileSelectButton1.Click += new EventHandler(FileSelectButton1_Click);
      // 
      // myTeamIDBox
      // 
      myTeamIDBox.Location = new Point(88, 57);
      myTeamIDBox.Name = "myTeamIDBox";
      myTeamIDBox.Size = new Size(99, 19);
      myTeamIDBox.TabIndex = 10;
      myTeamIDBox.Visible = false;
      // 
      // ImportOtherAreaDataPanel
      // 
      ImportOtherAreaDataPanel.AllowDrop = true;
      ImportOtherAreaDataPanel.AutoSize = true;
      ImportOtherAreaDataPanel.ColumnCount = 4;
      ImportOtherAreaDataPanel.ColumnStyles.Add(new ColumnStyle());
      ImportOtherAreaDataPanel.ColumnStyles.Add(new ColumnStyle());
      ImportOtherAreaDataPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      ImportOtherAreaDataPanel.ColumnStyles.Add(new ColumnStyle());
      ImportOtherAreaDataPanel.Controls.Add(FileSelectButton2, 3, 0);
      ImportOtherAreaDataPanel.Controls.Add(label2, 0, 0);
      ImportOtherAreaDataPanel.Controls.Add(label3, 0, 1);
      ImportOtherAreaDataPanel.Controls.Add(mergeDataButton, 2, 1);
      ImportOtherAreaDataPanel.Controls.Add(textBoxEx5, 1, 0);
      ImportOtherAreaDataPanel.Controls.Add(otherAreaTeamIDBox, 1, 1);
      ImportOtherAreaDataPanel.Dock = DockStyle.Top;
      ImportOtherAreaDataPanel.Location = new Point(3, 3);
      ImportOtherAreaDataPanel.Name = "ImportOtherAreaDataPanel";
      ImportOtherAreaDataPanel.RowCount = 4;
      ImportOtherAreaDataPanel.RowStyles.Add(new RowStyle());
      ImportOtherAreaDataPanel.RowStyles.Add(new RowStyle());
      ImportOtherAreaDataPanel.RowStyles.Add(new RowStyle());
      ImportOtherAreaDataPanel.RowStyles.Add(new RowStyle());
      ImportOtherAreaDataPanel.Size = new Size(905, 79);
      ImportOtherAreaDataPanel.TabIndex = 0;
      ImportOtherAreaDataPanel.DragDrop += new DragEventHandler(ImportOtherAreaDataPanel_DragDrop);
      ImportOtherAreaDataPanel.DragEnter += new DragEventHandler(ImportOtherAreaDataPanel_DragEnter);
      // 
      // FileSelectButton2
      // 
      FileSelectButton2.AutoSize = true;
      FileSelectButton2.Location = new Point(857, 3);
      FileSelectButton2.Name = "FileSelectButton2";
      FileSelectButton2.Size = new Size(45, 23);
      FileSelectButton2.TabIndex = 2;
      FileSelectButton2.Text = "参照...";
      FileSelectButton2.UseVisualStyleBackColor = true;
      FileSelectButton2.Click += new EventHandler(FileSelectButton2_Click);
      FileSelectButton2.DragDrop += new DragEventHandler(ImportOtherAreaDataPanel_DragDrop);
      FileSelectButton2.DragEnter += new DragEventHandler(ImportOtherAreaDataPanel_DragEnter);
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Dock = DockStyle.Left;
      label2.Location = new Point(3, 0);
      label2.Name = "label2";
      label2.Size = new Size(51, 29);
      label2.TabIndex = 0;
      label2.Text = "ファイル名";
      label2.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Dock = DockStyle.Left;
      label3.Location = new Point(3, 29);
      label3.Name = "label3";
      label3.Size = new Size(45, 25);
      label3.TabIndex = 4;
      label3.Text = "チームID";
      label3.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // mergeDataButton
      // 
      ImportOtherAreaDataPanel.SetColumnSpan(mergeDataButton, 2);
      mergeDataButton.Dock = DockStyle.Right;
      mergeDataButton.Location = new Point(722, 32);
      mergeDataButton.Name = "mergeDataButton";
      ImportOtherAreaDataPanel.SetRowSpan(mergeDataButton, 2);
      mergeDataButton.Size = new Size(180, 44);
      mergeDataButton.TabIndex = 6;
      mergeDataButton.Text = "統合・取込";
      mergeDataButton.UseVisualStyleBackColor = true;
      mergeDataButton.Click += new EventHandler(mergeDataButton_Click);
      // 
      // textBoxEx5
      // 
      ImportOtherAreaDataPanel.SetColumnSpan(textBoxEx5, 2);
      textBoxEx5.Dock = DockStyle.Fill;
      textBoxEx5.Location = new Point(60, 3);
      textBoxEx5.Name = "textBoxEx5";
      textBoxEx5.Size = new Size(791, 19);
      textBoxEx5.TabIndex = 1;
      textBoxEx5.WaterMarkFont = null;
      textBoxEx5.WaterMarkText = null;
      textBoxEx5.DragDrop += new DragEventHandler(ImportOtherAreaDataPanel_DragDrop);
      textBoxEx5.DragEnter += new DragEventHandler(ImportOtherAreaDataPanel_DragEnter);
      // 
      // otherAreaTeamIDBox
      // 
      otherAreaTeamIDBox.Enabled = false;
      otherAreaTeamIDBox.Location = new Point(60, 32);
      otherAreaTeamIDBox.Name = "otherAreaTeamIDBox";
      otherAreaTeamIDBox.Size = new Size(99, 19);
      otherAreaTeamIDBox.TabIndex = 5;
      otherAreaTeamIDBox.DragDrop += new DragEventHandler(ImportOtherAreaDataPanel_DragDrop);
      otherAreaTeamIDBox.DragEnter += new DragEventHandler(ImportOtherAreaDataPanel_DragEnter);
      // 
      // ImportModeTab
      // 
      ImportModeTab.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      ImportModeTab.Controls.Add(tabPage1);
      ImportModeTab.Controls.Add(tabPage2);
      ImportModeTab.Location = new Point(13, 13);
      ImportModeTab.Name = "ImportModeTab";
      ImportModeTab.SelectedIndex = 0;
      ImportModeTab.Size = new Size(919, 115);
      ImportModeTab.TabIndex = 0;
      // 
      // tabPage1
      // 
      tabPage1.Controls.Add(ImportVer1DataPanel);
      tabPage1.Location = new Point(4, 22);
      tabPage1.Name = "tabPage1";
      tabPage1.Padding = new Padding(3);
      tabPage1.Size = new Size(911, 89);
      tabPage1.TabIndex = 0;
      tabPage1.Text = "Ver.2のデータを取込";
      tabPage1.UseVisualStyleBackColor = true;
      // 
      // tabPage2
      // 
      tabPage2.Controls.Add(ImportOtherAreaDataPanel);
      tabPage2.Location = new Point(4, 22);
      tabPage2.Name = "tabPage2";
      tabPage2.Padding = new Padding(3);
      tabPage2.Size = new Size(911, 89);
      tabPage2.TabIndex = 1;
      tabPage2.Text = "他地域・他PCのデータを統合";
      tabPage2.UseVisualStyleBackColor = true;
      // 
      // TaishoushaIDGrid
      // 
      TaishoushaIDGrid.AllowUserToAddRows = false;
      TaishoushaIDGrid.AllowUserToDeleteRows = false;
      TaishoushaIDGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      columnHeadersStyle.BackColor = SystemColors.Control;
      columnHeadersStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
      columnHeadersStyle.ForeColor = SystemColors.WindowText;
      columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
      columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
      columnHeadersStyle.WrapMode = DataGridViewTriState.True;
      TaishoushaIDGrid.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
      TaishoushaIDGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      TaishoushaIDGrid.Columns.AddRange(new DataGridViewColumn[]
      {
        c1_OldID,
        cSkip,
        c1_NewID,
        c1_Handle,
        c1_ItemID,
        c1_ItemName,
        c1_ItemValue,
        c2_TeamID,
        c2_FileName,
        c1_c2_Remarks
      });
      defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      defaultCellStyle.BackColor = SystemColors.Window;
      defaultCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
      defaultCellStyle.ForeColor = SystemColors.ControlText;
      defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
      defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
      defaultCellStyle.WrapMode = DataGridViewTriState.False;
      TaishoushaIDGrid.DefaultCellStyle = defaultCellStyle;
      TaishoushaIDGrid.Location = new Point(12, 162);
      TaishoushaIDGrid.Name = "TaishoushaIDGrid";
      TaishoushaIDGrid.ReadOnly = true;
      rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      rowHeadersStyle.BackColor = SystemColors.Control;
      rowHeadersStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
      rowHeadersStyle.ForeColor = SystemColors.WindowText;
      rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
      rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
      rowHeadersStyle.WrapMode = DataGridViewTriState.True;
      TaishoushaIDGrid.RowHeadersDefaultCellStyle = rowHeadersStyle;
      TaishoushaIDGrid.RowTemplate.Height = 21;
      TaishoushaIDGrid.Size = new Size(920, 240);
      TaishoushaIDGrid.TabIndex = 3;
      TaishoushaIDGrid.Visible = false;
      TaishoushaIDGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(TaishoushaIDGrid_CellFormatting);
      TaishoushaIDGrid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(TaishoushaIDGrid_CellMouseDoubleClick);
      // 
      // c1_OldID
      // 
      c1_OldID.DataPropertyName = "oldid";
      c1_OldID.HeaderText = "変換前ID";
      c1_OldID.Name = "c1_OldID";
      c1_OldID.ReadOnly = true;
      c1_OldID.Width = 150;
      // 
      // cSkip
      // 
      cSkip.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      cSkip.DataPropertyName = "selected";
      cSkip.FalseValue = "0";
      cSkip.FlatStyle = FlatStyle.Flat;
      cSkip.HeaderText = "対象";
      cSkip.Name = "cSkip";
      cSkip.ReadOnly = true;
      cSkip.TrueValue = "1";
      cSkip.Width = 32;
      // 
      // c1_NewID
      // 
      c1_NewID.DataPropertyName = "newid";
      c1_NewID.HeaderText = "変換後ID";
      c1_NewID.Name = "c1_NewID";
      c1_NewID.ReadOnly = true;
      c1_NewID.Width = 150;
      // 
      // c1_Handle
      // 
      c1_Handle.DataPropertyName = "handle";
      c1_Handle.HeaderText = "処理";
      c1_Handle.Name = "c1_Handle";
      c1_Handle.ReadOnly = true;
      // 
      // c1_ItemID
      // 
      c1_ItemID.DataPropertyName = "itemid";
      c1_ItemID.HeaderText = "項目ID";
      c1_ItemID.Name = "c1_ItemID";
      c1_ItemID.ReadOnly = true;
      // 
      // c1_ItemName
      // 
      c1_ItemName.DataPropertyName = "itemname";
      c1_ItemName.HeaderText = "項目名";
      c1_ItemName.Name = "c1_ItemName";
      c1_ItemName.ReadOnly = true;
      // 
      // c1_ItemValue
      // 
      c1_ItemValue.DataPropertyName = "itemvalue";
      c1_ItemValue.HeaderText = "項目値";
      c1_ItemValue.Name = "c1_ItemValue";
      c1_ItemValue.ReadOnly = true;
      // 
      // c2_TeamID
      // 
      c2_TeamID.DataPropertyName = "teamid";
      c2_TeamID.HeaderText = "チームID/対象者ID";
      c2_TeamID.Name = "c2_TeamID";
      c2_TeamID.ReadOnly = true;
      // 
      // c2_FileName
      // 
      c2_FileName.DataPropertyName = "filename";
      c2_FileName.HeaderText = "ファイル名";
      c2_FileName.Name = "c2_FileName";
      c2_FileName.ReadOnly = true;
      // 
      // c1_c2_Remarks
      // 
      c1_c2_Remarks.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      c1_c2_Remarks.DataPropertyName = "remarks";
      c1_c2_Remarks.HeaderText = "備考";
      c1_c2_Remarks.Name = "c1_c2_Remarks";
      c1_c2_Remarks.ReadOnly = true;
      // 
      // progressBar1
      // 
      progressBar1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      progressBar1.Location = new Point(12, 162);
      progressBar1.Name = "progressBar1";
      progressBar1.Size = new Size(734, 26);
      progressBar1.TabIndex = 4;
      // 
      // CancelButton
      // 
      CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      CancelButton.ClickToClose = true;
      CancelButton.Location = new Point(752, 164);
      CancelButton.Name = "CancelButton";
      CancelButton.Size = new Size(180, 24);
      CancelButton.TabIndex = 1;
      CancelButton.Text = "閉じる";
      CancelButton.UseVisualStyleBackColor = true;
      // 
      // ShowDetailCheckBox
      // 
      ShowDetailCheckBox.Appearance = Appearance.Button;
      ShowDetailCheckBox.AutoSize = true;
      ShowDetailCheckBox.Location = new Point(12, 135);
      ShowDetailCheckBox.Name = "ShowDetailCheckBox";
      ShowDetailCheckBox.Size = new Size(118, 22);
      ShowDetailCheckBox.TabIndex = 2;
      ShowDetailCheckBox.Text = "詳細な内容を表示▼";
      ShowDetailCheckBox.UseVisualStyleBackColor = true;
      ShowDetailCheckBox.CheckedChanged += new EventHandler(ShowDetailCheckBox_CheckedChanged);
      // 
      // bulkImportWorker
      // 
      bulkImportWorker.WorkerReportsProgress = true;
      bulkImportWorker.WorkerSupportsCancellation = true;
      bulkImportWorker.DoWork += new DoWorkEventHandler(bulkImportWorker_DoWork);
      bulkImportWorker.ProgressChanged += new ProgressChangedEventHandler(bulkImportWorker_ProgressChanged);
      bulkImportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bulkImportWorker_RunWorkerCompleted);
      // 
      // statusLabel
      // 
      statusLabel.AutoSize = true;
      statusLabel.Location = new Point(157, 140);
      statusLabel.Name = "statusLabel";
      statusLabel.Size = new Size(45, 12);
      statusLabel.TabIndex = 5;
      statusLabel.Text = "\u3000\u3000\u3000\u3000\u3000";
      // 
      // confirmWorker
      // 
      confirmWorker.WorkerReportsProgress = true;
      confirmWorker.WorkerSupportsCancellation = true;
      confirmWorker.DoWork += new DoWorkEventHandler(confirmWorker_DoWork);
      confirmWorker.ProgressChanged += new ProgressChangedEventHandler(confirmWorker_ProgressChanged);
      confirmWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(confirmWorker_RunWorkerCompleted);
      // 
      // ImportForm
      // 
      AutoScaleDimensions = new SizeF(6F, 12F);
      ClientSize = new Size(944, 200);
      Controls.Add(statusLabel);
      Controls.Add(progressBar1);
      Controls.Add(ShowDetailCheckBox);
      Controls.Add(CancelButton);
      Controls.Add(ImportModeTab);
      Controls.Add(TaishoushaIDGrid);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      MaximizeBox = false;
      Name = "ImportForm";
      Text = "データ統合・取込";
      Load += new EventHandler(ImportForm_Load);
      ImportVer1DataPanel.ResumeLayout(false);
      ImportVer1DataPanel.PerformLayout();
      ImportOtherAreaDataPanel.ResumeLayout(false);
      ImportOtherAreaDataPanel.PerformLayout();
      ImportModeTab.ResumeLayout(false);
      tabPage1.ResumeLayout(false);
      tabPage1.PerformLayout();
      tabPage2.ResumeLayout(false);
      tabPage2.PerformLayout();
      ((ISupportInitialize)TaishoushaIDGrid).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
