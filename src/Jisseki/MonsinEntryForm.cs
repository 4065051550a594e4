/*
 * Shows a grid of questions for one QuestionsType, with one read-only column for each distinct
 * point value, and lets the user answer a row by clicking a point cell or typing that point's
 * code. On Load, InitGrid builds the point columns and the bound display table from the master
 * tables, and LoadAnswer then copies the stored answers for the TaishoushaID and ItemID into that
 * table. Because LoadAnswer filters by the key that SetKey sets, SetKey belongs before the form is
 * shown. ValuesAndColumns is the shared state linking point values, codes and grid columns;
 * clicking, highlighting, scoring and column sizing all read it. Each change to the answer column
 * recomputes the total and marks the form modified. Saving replaces the stored rows for the key
 * and raises MonsinDataSaved, and printing draws the title, score and grid on a landscape page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
//-----------------------------------------------------------------------
namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
  /// <summary>問診入力フォーム</summary>
  public class MonsinEntryForm : DataEntryFormBase
  {
    private ASSJKDataGridView assjkDataGridView1;
    private TableLayoutPanel tableLayoutPanel1;
    private FlowLayoutPanel flowLayoutPanel1;
    private ExecButtonBase closeButton;
    private Label ScoreLabel;

    #region Component Designer generated code

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) 
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Windows フォーム デザイナで生成されたコード

    private TableLayoutPanel tableLayoutPanel2;
    private Label TaishoushaIDLabel;
    private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase saveButton;
    private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase printButton;
    private PrintDialog printDialog1;
    private PrintPreviewDialog printPreviewDialog1;
    private System.Drawing.Printing.PrintDocument printDocument1;
    /// <summary>
    /// Hidden but bound to "questionno", so each bound row still carries its question number for
    /// SaveData to read.
    /// </summary>
    private DataGridViewTextBoxColumn cQuestionNo;
    private DataGridViewTextBoxColumn cQuestion;
    /// <summary>
    /// The only grid column that is not read-only, so a code can be typed here; CellEndEdit and
    /// CellValueChanged react to edits in this column.
    /// </summary>
    private DataGridViewTextBoxColumn cAnswer;
    private DataGridViewTextBoxColumn cQuestionGroup1;
    private DataGridViewTextBoxColumn cQuestionGroup2;

    /// <summary> 
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonsinEntryForm));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.assjkDataGridView1 = new fensaRex.ShokiShuuchuuJissekiKanri.common.ASSJKDataGridView(this.components);
      this.cQuestionNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cQuestion = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cAnswer = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cQuestionGroup1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cQuestionGroup2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.ScoreLabel = new System.Windows.Forms.Label();
      this.printButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
      this.saveButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
      this.closeButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.TaishoushaIDLabel = new System.Windows.Forms.Label();
      this.printDialog1 = new System.Windows.Forms.PrintDialog();
      this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
      this.printDocument1 = new System.Drawing.Printing.PrintDocument();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.assjkDataGridView1)).BeginInit();
      this.flowLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.assjkDataGridView1, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(944, 682);
      this.tableLayoutPanel1.TabIndex = 1;
      // 
      // assjkDataGridView1
      // 
      this.assjkDataGridView1.AllowUserToAddRows = false;
      this.assjkDataGridView1.AllowUserToDeleteRows = false;
      this.assjkDataGridView1.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.assjkDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.assjkDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cQuestionNo,
            this.cQuestion,
            this.cAnswer,
            this.cQuestionGroup1,
            this.cQuestionGroup2});
      this.assjkDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.assjkDataGridView1.Location = new System.Drawing.Point(3, 36);
      this.assjkDataGridView1.Name = "assjkDataGridView1";
      this.assjkDataGridView1.RowTemplate.Height = 21;
      this.assjkDataGridView1.Size = new System.Drawing.Size(938, 607);
      this.assjkDataGridView1.TabIndex = 0;
      this.assjkDataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.assjkDataGridView1_CellClick);
      this.assjkDataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.assjkDataGridView1_CellEndEdit);
      this.assjkDataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.assjkDataGridView1_CellValueChanged);
      this.assjkDataGridView1.Resize += new System.EventHandler(this.assjkDataGridView1_Resize);
      // 
      // cQuestionNo
      // 
      this.cQuestionNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
      this.cQuestionNo.DataPropertyName = "questionno";
      this.cQuestionNo.HeaderText = "#";
      this.cQuestionNo.Name = "cQuestionNo";
      this.cQuestionNo.ReadOnly = true;
      this.cQuestionNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.cQuestionNo.Visible = false;
      // 
      // cQuestion
      // 
      this.cQuestion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
      this.cQuestion.DataPropertyName = "question";
      this.cQuestion.HeaderText = "認知機能障害・生活機能障害";
      this.cQuestion.Name = "cQuestion";
      this.cQuestion.ReadOnly = true;
      this.cQuestion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.cQuestion.Width = 5;
      // 
      // cAnswer
      // 
      this.cAnswer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
      this.cAnswer.DataPropertyName = "answer";
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.cAnswer.DefaultCellStyle = dataGridViewCellStyle1;
      this.cAnswer.HeaderText = "回答";
      this.cAnswer.Name = "cAnswer";
      this.cAnswer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.cAnswer.Width = 32;
      // 
      // cQuestionGroup1
      // 
      this.cQuestionGroup1.DataPropertyName = "questiongroup1";
      this.cQuestionGroup1.HeaderText = "";
      this.cQuestionGroup1.Name = "cQuestionGroup1";
      this.cQuestionGroup1.ReadOnly = true;
      this.cQuestionGroup1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.cQuestionGroup1.Visible = false;
      // 
      // cQuestionGroup2
      // 
      this.cQuestionGroup2.DataPropertyName = "questiongroup2";
      this.cQuestionGroup2.HeaderText = "";
      this.cQuestionGroup2.Name = "cQuestionGroup2";
      this.cQuestionGroup2.ReadOnly = true;
      this.cQuestionGroup2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.cQuestionGroup2.Visible = false;
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.Controls.Add(this.ScoreLabel);
      this.flowLayoutPanel1.Controls.Add(this.printButton);
      this.flowLayoutPanel1.Controls.Add(this.saveButton);
      this.flowLayoutPanel1.Controls.Add(this.closeButton);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(292, 649);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(649, 30);
      this.flowLayoutPanel1.TabIndex = 1;
      // 
      // ScoreLabel
      // 
      this.ScoreLabel.AutoSize = true;
      this.ScoreLabel.Dock = System.Windows.Forms.DockStyle.Left;
      this.ScoreLabel.Location = new System.Drawing.Point(3, 0);
      this.ScoreLabel.Name = "ScoreLabel";
      this.ScoreLabel.Size = new System.Drawing.Size(85, 30);
      this.ScoreLabel.TabIndex = 2;
      this.ScoreLabel.Text = "　　　　　　　　　　";
      this.ScoreLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // printButton
      // 
      this.printButton.Location = new System.Drawing.Point(94, 3);
      this.printButton.Name = "printButton";
      this.printButton.Size = new System.Drawing.Size(180, 24);
      this.printButton.TabIndex = 3;
      this.printButton.Text = "印刷";
      this.printButton.UseVisualStyleBackColor = true;
      this.printButton.Click += new System.EventHandler(this.printButton_Click);
      // 
      // saveButton
      // 
      this.saveButton.Location = new System.Drawing.Point(280, 3);
      this.saveButton.Name = "saveButton";
      this.saveButton.Size = new System.Drawing.Size(180, 24);
      this.saveButton.TabIndex = 0;
      this.saveButton.Text = "アセスメント保存";
      this.saveButton.UseVisualStyleBackColor = true;
      this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
      // 
      // closeButton
      // 
      this.closeButton.ClickToClose = true;
      this.closeButton.Location = new System.Drawing.Point(466, 3);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new System.Drawing.Size(180, 24);
      this.closeButton.TabIndex = 1;
      this.closeButton.Text = "閉じる";
      this.closeButton.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 6;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 438F));
      this.tableLayoutPanel2.Controls.Add(this.TaishoushaIDLabel, 0, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(938, 27);
      this.tableLayoutPanel2.TabIndex = 2;
      // 
      // TaishoushaIDLabel
      // 
      this.TaishoushaIDLabel.AutoSize = true;
      this.TaishoushaIDLabel.Dock = System.Windows.Forms.DockStyle.Left;
      this.TaishoushaIDLabel.Location = new System.Drawing.Point(3, 0);
      this.TaishoushaIDLabel.Name = "TaishoushaIDLabel";
      this.TaishoushaIDLabel.Size = new System.Drawing.Size(54, 27);
      this.TaishoushaIDLabel.TabIndex = 0;
      this.TaishoushaIDLabel.Tag = "対象者ID:{0}";
      this.TaishoushaIDLabel.Text = "対象者ID:";
      this.TaishoushaIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // printDialog1
      // 
      this.printDialog1.UseEXDialog = true;
      // 
      // printPreviewDialog1
      // 
      this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
      this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
      this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
      this.printPreviewDialog1.Enabled = true;
      this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
      this.printPreviewDialog1.Name = "printPreviewDialog1";
      this.printPreviewDialog1.Visible = false;
      // 
      // printDocument1
      // 
      this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
      // 
      // MonsinEntryForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(944, 682);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "MonsinEntryForm";
      this.Text = "問診入力";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MonsinEntryForm_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MonsinEntryForm_FormClosed);
      this.Load += new System.EventHandler(this.MonsinEntryForm_Load);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.assjkDataGridView1)).EndInit();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
    #endregion
    #region Private Fields
    
    private System.ComponentModel.IContainer components = null;

    /// <summary>スコアが0のときに表示するテキスト</summary>
    private string zeroScoreText = "";
    /// <summary>
    /// Background for the one point cell per row whose code matches the row's answer;
    /// SetAnswerCellsBackColor gives every other point cell the grid's default background.
    /// </summary>
    public System.Drawing.Color SelectedAnswerCellBackColor = System.Drawing.Color.LightBlue;
    #endregion

    #region Public Fields
    /// <summary>対象者ID</summary>
    private string taishoushaID;
    /// <summary>入力する項目</summary>
    private int itemID;
    #endregion

    #region Constructors and Destructors
    #region Constructors and Destructors

    /// <summary>問診入力フォームのインスタンスを初期化する</summary>
    public MonsinEntryForm()
    {
      this.InitializeComponent();
    }

    #endregion
    #region protected Properties

    /// <summary>対象者ID</summary>
    protected string TaishoushaID
    {
      get
      {
        return this.taishoushaID;
      }
      set
      {
        this.taishoushaID = value;
        // The designer stores the pattern "対象者ID:{0}" in the label's Tag, so an ID of "A01" shows
        // as "対象者ID:A01"; a null ID formats as an empty string.
        this.TaishoushaIDLabel.Text =
          string.Format(this.TaishoushaIDLabel.Tag as string, value);
      }
    }

    /// <summary>キー項目</summary>
    protected virtual int ItemID
    {
      get
      {
        return itemID;
      }
      set
      {
        this.itemID = value;
      }
    }
    #endregion

    #region public Methods

    #region 初期化処理

    /// <summary>
    /// A type of "DASC" yields a MonsinDASCEntryForm instance. Any other type yields this base form
    /// with QuestionsType set, which also sets the caption, so "X" gives the caption "X入力".
    /// </summary>
    public static MonsinEntryForm GetMonsinEntryForm(string monsinType)
    {

      switch (monsinType)
      {
            case "DASC":
          return new MonsinDASCEntryForm();
        default :
          return new MonsinEntryForm()
            {
              QuestionsType = monsinType,
            };
      }
    }

    /// <summary>スコアが0の場合に表示する文字列</summary>
    [Description(" スコアが0の場合に表示する文字列")]
    [DefaultValue("-")]
    public string ZeroScoreText
    {
      get
      {
        return zeroScoreText;
      }
      set
      {
        zeroScoreText = value;
      }
    }
    
    /// <summary>
    /// Score holds the total as text and ScoreAsDecimal holds it as a number. GetTotalScore writes
    /// ScoreAsDecimal; RefreshScoreLabel and GetTotalScoreAsString write Score, which the printed
    /// page shows.
    /// </summary>
    string score;
    decimal scoreAsDecimal;
    public virtual string Score
    {
      get { return score; }
      protected set { score = value; }
    }
    public virtual decimal ScoreAsDecimal
    {
      get { return scoreAsDecimal; }
      protected set { scoreAsDecimal = value; }
    }

    string questionsType;
    public virtual string QuestionsType
    {
      get
      {
        return this.questionsType;
      }
      set
      {
        this.questionsType = value;
        this.Text = string.Format("{0}入力", value);
      }
    }

    /// <summary>
    /// Set only by SetFormCaption; the print heading and the print document name read it, while
    /// setting QuestionsType changes only the window caption.
    /// </summary>
    string title;
    public virtual void SetFormCaption(string text)
    {
      this.title = text;
      this.Text = string.Format("{0}入力", text);
    }

    /// <summary>
    /// LoadAnswer and SaveData both filter on these two values, so this call has to come before
    /// Load and before any save.
    /// </summary>
    public virtual void SetKey(string taishoushaID, int itemID)
    {
      TaishoushaID = taishoushaID;
      ItemID = itemID;
    }

    protected virtual void LoadAnswer()
    {

      // Quotes in the ID are doubled for the filter literal, so ID "a'b" with item 5 gives
      // TaishoushaID='a''b' AND ItemID=5. Sorting by QuestionNo means a question stored more than
      // once takes its last row's answer.
      string filter = String.Format("TaishoushaID='{0}' AND ItemID={1}", EscapeFilterValue(this.TaishoushaID),this.ItemID  );
      DataView dvMonsinJisseki = new DataView(
        fensaRex.ShokiShuuchuuJissekiKanri.Data.JissekiDataSet.Master.MonsinJisseki,
        filter,
        "QuestionNo",
        DataViewRowState.CurrentRows);
      if (dvMonsinJisseki != null)
      {
        foreach (DataRowView dvJisseki in dvMonsinJisseki)
        {
          if (dvJisseki != null)
          {
            DataRow rowJisseki = dvJisseki.Row;
            if (rowJisseki != null)
            {
              int questionNo = (int)rowJisseki["QuestionNo"];
              // Find matches the question number against the display table's primary key, which
              // comes from the schema copied in InitGrid; stored answers for questions not in the
              // grid are skipped.
              DataRow row = monsinAnswerTable.Rows.Find(questionNo);
              if (row != null)
              {
                row[cAnswer.DataPropertyName] = fensaRex.ShokiShuuchuuJissekiKanri.common.DBStatic.DBToString(rowJisseki["Answer"]);
              }
            }
          }
        }
        // Marks the loaded answers as unchanged rows, so only later edits count as changes to the
        // table.
        monsinAnswerTable.AcceptChanges();
      }

      // Runs over every row, including unanswered ones, so highlights match the loaded answers;
      // then the total and label are recomputed.
      foreach (DataGridViewRow row in this.assjkDataGridView1.Rows)
      {
        SetAnswerCellsBackColor(row, row.Cells["cAnswer"].Value as string);

      }

      RefreshScoreLabel();
    }


    private void MonsinEntryForm_Load(object sender, EventArgs e)
    {
      // The designer also raises Load, and the master data sets are not read in that case.
      if (!this.DesignMode)
      {
        // InitGrid has to run first: LoadAnswer writes into monsinAnswerTable and reads
        // ValuesAndColumns, and InitGrid creates both.
        InitGrid();
        LoadAnswer();
      }
    }


    protected void InitGrid(string questionsType)
    {
      if (this.DesignMode) return;
      this.assjkDataGridView1.AutoGenerateColumns = false;
      // The sorted point values decide how many point columns there are and their order, from left
      // to right.
      List<decimal> values = GetPtsList(this.QuestionsType);
      // Clone copies only the schema of the display master, so the table starts empty; "Answer"
      // plus one text column per point value are then added to it.
      monsinAnswerTable = Data.MasterDataSet.Master.MonsinMasterForDisplay.Clone();
      monsinAnswerTable.Columns.Add("Answer", typeof(string));

      ValuesAndColumns = new MonsinValues();
      foreach (var v in values)
      {
        // Decimal points become underscores in the names, so a value of 2 gives grid column
        // "cAnswer2Pts" and data column "Answer2Pts".
        string columnName = string.Format("cAnswer{0}Pts", v).Replace(".", "_");
        // The click code of a column is the score's text, e.g. 3 gives "3", 1.5 gives "1.5" and 10
        // gives "10", so no two columns share a code.
        var charArray = new string[] { string.Format("{0}", v)};
        string datapropName = string.Format("Answer{0}Pts", v).Replace(".", "_");
        monsinAnswerTable.Columns.Add(datapropName, typeof(string));
        DataGridViewTextBoxColumn ansCol = AddSelectionColumn(columnName, v, charArray).Column;
        ansCol.DataPropertyName = datapropName;
      }
      // Only questions of this form's QuestionsType are shown, one row each, in QuestionNo order.
      DataView dvQuestionMaster = new DataView(
        Data.MasterDataSet.Master.QuestionsMaster
        , string.Format("QuestionsType='{0}'",EscapeFilterValue(this.QuestionsType))
        , "QuestionNo"
        , DataViewRowState.CurrentRows);
      DataView dvAnswers = new DataView(Data.MasterDataSet.Master.QuestionsAnswerMaster);
      foreach (DataRowView dvQuestion in dvQuestionMaster)
      {
        int answerType = ((MasterDataSet.QuestionsMasterRow)dvQuestion.Row).AnswerType;
        // Each question lists the answer texts of its own AnswerType; each text goes into the
        // column for its points, so a question's cells stay empty for points its type does not
        // offer.
        dvAnswers.RowFilter = string.Format("AnswerType={0}",answerType);
        DataRow row = monsinAnswerTable.NewRow();
        row["QuestionNo"] = dvQuestion["QuestionNo"];
        row["Question"] = dvQuestion["Question"];
        foreach (DataRowView dvAnswer in dvAnswers)
        {
          decimal pts = ((MasterDataSet.QuestionsAnswerMasterRow)dvAnswer.Row).AnswerPts;
          string datapropName = string.Format("Answer{0}Pts", pts).Replace(".", "_");
          // Answer rows whose points have no column are skipped, which keeps the row from raising
          // on an unknown column name.
          if(monsinAnswerTable.Columns.Contains(datapropName))
          {
            row[datapropName] = dvAnswer["AnswerText"];
          }
        }
        monsinAnswerTable.Rows.Add(row);
      }
      // AutoGenerateColumns is off, so only the designer columns and the point columns added above
      // appear; the designer's "answer" binding reaches the "Answer" column because DataTable
      // column lookup ignores case.
      assjkDataGridView1.DataSource = monsinAnswerTable;
      ResizeColumns();
    }

    /// <summary>
    /// Widens point columns whose text does not fit by raising their fill weight step by step; it
    /// runs on every grid resize.
    /// </summary>
    private void ResizeColumns()
    {
      // Resize can fire before Load has built ValuesAndColumns, and then nothing is sized.
      if (this.DesignMode
        || assjkDataGridView1 == null
        || ValuesAndColumns == null)
      {
        return;
      }

      // 列の幅を変更。全部表示するように。
      float fillWeight = 100.0F;
      MonsinValueCdScoreColumn valueAndColumn;
      //  初期化
      foreach (MonsinValueCdScoreColumn v in ValuesAndColumns)
      {
        valueAndColumn = v;
        valueAndColumn.Column.FillWeight = fillWeight;
      }

      //  幅が不足している列をチェックして調整
      List<DataGridViewColumn> narrowColumns = new List<DataGridViewColumn>();
      // In each round, columns narrower than their preferred width get a weight 10 above the last
      // one given out, while the others keep theirs; for example, a column that is short twice
      // ends at 120 against 100. The loop stops when no column is short, when every column is
      // short (raising them all alike would change nothing), or when the weight reaches 1000,
      // which is at most 90 raises.
      while (fillWeight < 1000)
      {
        narrowColumns.Clear();
        foreach (MonsinValueCdScoreColumn v in ValuesAndColumns)
        {
          valueAndColumn = v;
          System.Diagnostics.Debug.WriteLine(string.Format("#{0}:{1}:{2} ({3}%)", ValuesAndColumns.IndexOf(valueAndColumn), valueAndColumn.Column.Width, valueAndColumn.Column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true),valueAndColumn.Column.FillWeight));
          if (valueAndColumn.Column.Width
            < valueAndColumn.Column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells,true))
          {
            narrowColumns.Add(valueAndColumn.Column);
          }
        }
        // 幅が不足している列がある場合は不足しなくなるまで繰り返し！！
        if (narrowColumns.Count > 0 
          && narrowColumns.Count != ValuesAndColumns.Count)
        {
          // 拡大
          fillWeight += 10;
          foreach (DataGridViewColumn col in narrowColumns)
          {
            col.FillWeight = fillWeight;
            System.Diagnostics.Debug.WriteLine("{0}->{1}",col.Index,fillWeight);
          }
        }
        else
        {
          break;
        }
      }
    }

    /// <summary>
    /// Collects each distinct point value over the answer types used by questions of the given
    /// type, in ascending order; for example, types offering {0,1,2} and {0,3} give [0,1,2,3].
    /// </summary>
    private static List<decimal> GetPtsList(string questionsType)
    {
      List<decimal> result = new List<decimal>();
      MasterDataSet.QuestionsAnswerMasterDataTable qaMaster
        = Data.MasterDataSet.Master.QuestionsAnswerMaster;
      DataView dvAnswers = new DataView(qaMaster);
      foreach (fensaRex.ShokiShuuchuuJissekiKanri.Data.MasterDataSet.QuestionsMasterRow questionRow in fensaRex.ShokiShuuchuuJissekiKanri.Data.MasterDataSet.Master.QuestionsMaster.Rows)
      {
        if(questionRow.QuestionsType != questionsType)
        {
          continue;
        }
        int answerType = questionRow.AnswerType;
        dvAnswers.RowFilter = string.Format("AnswerType={0}", answerType);

        foreach (DataRowView dvAnswer in dvAnswers)
        {

          decimal pts = ((fensaRex.ShokiShuuchuuJissekiKanri.Data.MasterDataSet.QuestionsAnswerMasterRow)dvAnswer.Row).AnswerPts;

          // Questions that share an answer type add its values again, and this check keeps each
          // value once.
          if (!result.Contains(pts))
          {
            result.Add(pts);
          }
        }
      }
      result.Sort();
      return result;
    }

    /// <summary>フィルタ式の文字列リテラル用にエスケープする</summary>
    private static string EscapeFilterValue(string value)
    {
      // Doubles each single quote, so "a'b" becomes "a''b" inside a quoted filter literal; null
      // stays null and formats as an empty string.
      return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// A virtual hook that Load calls, so a derived form can build its grid differently.
    /// </summary>
    protected virtual void InitGrid()
    {
      InitGrid(this.QuestionsType);
    }

    protected DataTable monsinAnswerTable;

    /// <summary>
    /// Creates a read-only fill column headed with the score, e.g. "2点", and records it with its
    /// score and codes in ValuesAndColumns. The entry is returned so the caller can bind the
    /// column.
    /// </summary>
    protected virtual MonsinValueCdScoreColumn AddSelectionColumn(string name, decimal score, IEnumerable<string> chars)
    {
      MonsinValueCdScoreColumn valueAndColumn = new MonsinValueCdScoreColumn(score, chars);

      DataGridViewTextBoxColumn selColumn = new DataGridViewTextBoxColumn();
      selColumn.Name = name;
      selColumn.ReadOnly = true;
      selColumn.HeaderText = string.Format("{0}点", valueAndColumn.Score);
      selColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      selColumn.FillWeight = 100.0F;
      selColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

      this.assjkDataGridView1.Columns.Add(selColumn);
      valueAndColumn.Column = selColumn;
      ValuesAndColumns.Add(valueAndColumn);
      return valueAndColumn;
    }

    #endregion

    #region データバインド処理


    #endregion

    #region 画面項目関連処理


    #endregion
    #region 画面表示処理


    #endregion

    #region Event Handlers

    #region MonsinEntryForm Event Handlers

    #endregion

    #region assjkDataGridView1 Event Handlers

    #endregion

    #endregion

    #region 初期化処理

    #endregion

    #region データバインド処理

    #endregion

    #region 画面項目関連処理

    #endregion

    #region 画面表示処理

    #endregion

    #endregion

    #region protected Methods

    protected MonsinValues ValuesAndColumns;

    #region Event Handlers

    #region assjkDataGridView1 Event Handlers

    /// <summary>
    /// A click on a point cell writes that column's main code into the answer cell and highlights
    /// it. Headers have an index of -1 and are ignored.
    /// </summary>
    private void assjkDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0)
        return;
      DataGridViewColumn column = assjkDataGridView1.Columns[e.ColumnIndex];
      // The lookup is by grid column; a null result means the click was outside the point columns,
      // and the click is then skipped.
      MonsinValueCdScoreColumn vsc = ValuesAndColumns[column];
      if (vsc != null)
      {
        DataGridViewRow row = assjkDataGridView1.Rows[e.RowIndex];
        DataGridViewCell cellAnswer = row.Cells[this.cAnswer.Index];
        string cd = vsc.GetMainCode();
        // Setting the value raises CellValueChanged, which recomputes the total and sets
        // DataModified.
        cellAnswer.Value = cd;
        SetAnswerCellsBackColor(row, cd);
      }
    }
    /// <summary>
    /// Used for highlighting: a point cell is highlighted when its column's main code equals the
    /// row's answer.
    /// </summary>
    private string GetAnswer(DataGridViewColumn column)
    {
      return ValuesAndColumns[column].GetMainCode();
    }

    /// <summary>QuestionNoから回答を取得する</summary>
    /// <param name="questionNo">QuestionNo</param>
    /// <returns>見つからなかった場合、null</returns>
    public string GetAnswer(int questionNo)
    {
      // Scans rows for the question number and returns the first non-empty answer. It returns null
      // when the question is missing or unanswered, and skips rows with no bound data.
      foreach (DataGridViewRow row in this.assjkDataGridView1.Rows)
      {
        DataRowView dvRow = row.DataBoundItem as DataRowView;
        if (dvRow == null) continue;
        object questionNoObj = dvRow["questionNo"];
        // Only a question number boxed as int is compared; other types are skipped, not converted.
        if(
          fensaRex.ShokiShuuchuuJissekiKanri.common.DBStatic.IsNullOrDBNullOrEmptyString(questionNoObj)
          || questionNoObj.GetType() != typeof(int))
        {
          continue;
        }
        int currentQuestionNo = (int)questionNoObj;
        if(questionNo != currentQuestionNo )
        {
          continue;
        }
        DataGridViewCell cellAnswer = row.Cells[this.cAnswer.Index];
        if (cellAnswer == null) continue;
        object answer = cellAnswer.Value;
        if(fensaRex.ShokiShuuchuuJissekiKanri.common.DBStatic.IsNullOrDBNullOrEmptyString(answer))
        {
          continue;
        }
        return (string)answer;
      }
      return null;
    }

    /// <summary>
    /// A typed code is highlighted when editing ends; the score is recomputed in CellValueChanged.
    /// </summary>
    private void assjkDataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex == this.cAnswer.Index)
      {
        string cd = this.assjkDataGridView1[e.ColumnIndex, e.RowIndex].Value as string;
        int rowIndex = e.RowIndex;
        DataGridViewRow row = assjkDataGridView1.Rows[rowIndex];
        SetAnswerCellsBackColor(row,cd);
      }
    }


    /// <summary>
    /// Goes through every point column, so one earlier highlight in the row is cleared; an answer
    /// that matches no column's code leaves every point cell at the default colour.
    /// </summary>
    private void SetAnswerCellsBackColor(DataGridViewRow row, string answer)
    {
      DataGridViewColumn col;
      foreach (MonsinValueCdScoreColumn item in ValuesAndColumns)
      {
        col = item.Column;
        row.Cells[col.Index].Style.BackColor = GetAnswer(col) == answer ? SelectedAnswerCellBackColor : this.assjkDataGridView1.DefaultCellStyle.BackColor;
      }
    }

    private void assjkDataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex < 0 || e.RowIndex < 0)
      {
        return;
      }
      // Only the answer column affects the score and the modified flag; changes to other cells are
      // ignored.
      if (e.ColumnIndex == this.cAnswer.Index)
      {
        RefreshScoreLabel();
        DataModified = true;
      }
    }

    /// <summary>
    /// GetTotalScore has to run before GetScoreLabelText because it stores ScoreAsDecimal, which
    /// the label reads; answers 3 and 1.5 give "合計スコア: 4.5点" and Score "4.5".
    /// </summary>
    protected virtual void RefreshScoreLabel()
    {
      decimal totalScore = GetTotalScore();
      this.ScoreLabel.Text = GetScoreLabelText();
      Score = totalScore.ToString();
    }

    protected virtual string GetScoreLabelText()
    {
      return string.Format("合計スコア: {0}点",
        this.ScoreAsDecimal);
    }

    /// <summary>
    /// Sums the score for each row's answer code; empty answers and codes found in no column add 0,
    /// so answers "3", "1.5" and none total 4.5.
    /// </summary>
    protected virtual decimal GetTotalScore()
    {
      decimal total = 0;
      for (int i = 0; i < this.assjkDataGridView1.Rows.Count; i++)
      {
        DataGridViewRow row = this.assjkDataGridView1.Rows[i];
        string cd = row.Cells[this.cAnswer.Index].Value as string;
        decimal point = 0;
        if (cd != null)
        {
          MonsinValueCdScoreColumn vsc = ValuesAndColumns[cd];
          if (vsc != null)
          {
            if (cd != null)
            {
              point = vsc.Score;
              total += point;
              // Writing the main code back raises CellValueChanged again, which reruns this total.
              // The second pass finds the main code and writes nothing, so the nesting stops after
              // one level. The sum is kept in a local, so the nested pass does not disturb it.
              if (cd != vsc.GetMainCode())
              {
                // 主コードではない記号がセットされていたら、主コードで表記する
                assjkDataGridView1[this.cAnswer.Index, i].Value = vsc.GetMainCode();
              }
            }
          }
        }
      }
      // Stored before returning so that GetScoreLabelText and derived forms see the total just
      // computed.
      ScoreAsDecimal = total;
      return total;
    }
    /// <summary>
    /// Gives an empty string for a total of 0 and the number text otherwise, and sets Score to the
    /// same value.
    /// </summary>
    protected virtual string GetTotalScoreAsString()
    {
      decimal result = GetTotalScore();
      if (result != 0)
      {
        Score = result.ToString();
        return Score;
      }
      else
      {
        Score = string.Empty;
        return string.Empty;
      }
    }
    #endregion

    #endregion
    #endregion

    #region private Methods

    #region Event Handlers

    #region assjkDataGridView1 Event Handlers

    #endregion

    #endregion

    #region 初期化処理

    #endregion

    #region データバインド処理

    #endregion

    #region 画面項目関連処理

    /// <summary>
    /// The grid fills its layout cell, so resizing the form gets here and the point column weights
    /// are computed again.
    /// </summary>
    private void assjkDataGridView1_Resize(object sender, EventArgs e)
    {
      ResizeColumns();
    }
    #endregion

    #region 画面表示処理

    #endregion

    #endregion

    #region Event Handlers
    #region MonsinEntryForm Event Handlers

    public event EventHandler MonsinDataSaved;

    /// <summary>
    /// Raised after the answers are saved and before the confirmation message, so listeners can
    /// refresh while the dialog is open.
    /// </summary>
    public void OnMonsinDataSaved()
    {
      if (this.MonsinDataSaved != null)
      {
        this.MonsinDataSaved(this, new EventArgs());
      }
    }

    private void saveButton_Click(object sender, EventArgs e)
    {
      SaveData();
    }



    /// <summary>回答をDBに保存する</summary>
    private void SaveData()
    {
      try
      {
        // 同じキーのデータをすべて削除する
        string taishoushaID = this.TaishoushaID;
        int itemID = this.ItemID;
        // Each saved row gets 0 as its third key value.
        int jissekiNo = 0;
        Data.JissekiDataSet.MonsinJissekiDataTable dt
          = Data.JissekiDataSet.Master.MonsinJisseki;
        DataView dv = new DataView(
          dt,
          String.Format("TaishoushaID='{0}' AND ItemID={1}"
          , EscapeFilterValue(taishoushaID)
          , itemID
          ),
          "",
          DataViewRowState.CurrentRows);
        // Deletes every stored row for this TaishoushaID and ItemID, so the save replaces the
        // stored answers instead of merging them.
        foreach (DataRowView drv in dv)
        {
          drv.Delete();
        }
        // Removes the deleted rows from the table itself instead of leaving them marked Deleted.
        dt.AcceptChanges();
        // Adds one row for each bound grid row, including unanswered questions, with the answer
        // converted by DBToString.
        foreach (DataGridViewRow row in this.assjkDataGridView1.Rows)
        {
          DataRowView drv = row.DataBoundItem as DataRowView;
          if (drv != null)
          {
            DataRow answerRow = drv.Row;
            if (answerRow != null)
            {
              int questionNo = (int)(answerRow[cQuestionNo.DataPropertyName]);
              string answer = DBStatic.DBToString(answerRow[cAnswer.DataPropertyName]);
              dt.AddMonsinJissekiRow(taishoushaID, itemID, jissekiNo, questionNo, answer);
            }
          }
        }
        // Persists the table; if it throws, the catch below shows the message and the success
        // message is skipped.
        Data.JissekiDataSet.SaveJisseki();

        OnMonsinDataSaved();

        MsgBox.ShowDialog("保存しました。",
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Information);
        // Reached only when saving succeeded. Any exception in the delete, add or save steps is
        // shown below, and DataModified keeps its value.
        this.DataModified = false;
      }
      catch (System.Exception ex)
      {
        MsgBox.ShowError("保存中にエラーが発生しました。\r\n" + ex.Message);
      }
    }
    #endregion

    #region printButton
    /// <summary>
    /// Shows a preview of printDocument1 in landscape; any exception during preview or printing is
    /// reported as a printer problem.
    /// </summary>
    private void printButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (PreviewForm frm = new PreviewForm(this.printDocument1))
        {
          this.printDocument1.DefaultPageSettings.Landscape = true;
          // The document name joins title and ID, e.g. title "X" and ID "A01" give "X[A01]".
          this.printDocument1.DocumentName =
            string.Format("{0}[{1}]", this.title, this.TaishoushaID);
          frm.ShowDialog();
        }
      }
      catch (Exception )
      {
        MsgBox.ShowError("印刷処理中にエラーが発生しました。\r\nプリンターの設定を確認してください。");
      }
    }
    #endregion

    #region Form Event Handlers

    private void MonsinEntryForm_FormClosed(object sender, FormClosedEventArgs e)
    {
    }

    private void MonsinEntryForm_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    #endregion

    #endregion
    #region printDocument1 Event Handlers



    #endregion

    /// <summary>
    /// Draws one page: the title, then the ID with the score, then the grid in the space left.
    /// </summary>
    private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
    {
      // The returned rectangle is the drawing area; each text line below moves its top down.
      System.Drawing.Rectangle bounds = PrintUnit.SetPointUnit(sender, e);
      // Title
      String fontName = "Meiryo UI";
      float gridFontSize = 9.0F;
      float fontSize = 12.0F;
      string s = title;
      System.Drawing.Font font = new System.Drawing.Font(
        fontName,
        fontSize);
      var size =  e.Graphics.MeasureString(s,font);
      e.Graphics.DrawString(
        s, font,
        System.Drawing.Brushes.Black,
        new System.Drawing.PointF(bounds.Left, bounds.Top));

      // Inflate with a negative height shrinks the rectangle by the height at both ends, and
      // Offset moves it down by the same amount, so the bottom stays put: with top 50, height 500
      // and a line height of 20, the top becomes 90 with height 460.
      bounds.Inflate(0, -(int)size.Height);
      bounds.Offset(0, (int)size.Height);

      // Score and Taishousha
      s = string.Format("対象者ID: {0}　【{1}点】",
        TaishoushaID,
        Score);
      size = e.Graphics.MeasureString(s, font);
      e.Graphics.DrawString(
        s,
        font,
        System.Drawing.Brushes.Black,
        new System.Drawing.PointF(bounds.Left, bounds.Top));


      bounds.Inflate(0, -(int)size.Height);
      bounds.Offset(0, (int)size.Height);

      // Grid
      System.Drawing.Rectangle gridBounds
        = new System.Drawing.Rectangle(
          bounds.Left, bounds.Top, bounds.Width, bounds.Height/21 * this.assjkDataGridView1.Rows.Count);
        // The grid gets the area's height divided by 21 (integer division) times the row count; a
        // height of 420 with 10 rows gives 200.
        using (System.Drawing.Font gridFont = new System.Drawing.Font(fontName, gridFontSize))
        {
          this.assjkDataGridView1.Print(e, gridBounds, gridFont);
        }
        // The heading font is disposed by hand, since it is not in a using block like the grid
        // font.
        font.Dispose();


    }
  }
    #endregion
}
