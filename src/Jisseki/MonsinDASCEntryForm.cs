/*
 * Specializes the questionnaire entry form for the DASC question set. It tags the form with that
 * type and a "-" zero-score text, binds each answer column to the keys that select it, and
 * recomputes the Haikai flag every time the score label text is built, from the answers to
 * questions 5 and 6.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;


namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    public class MonsinDASCEntryForm : MonsinEntryForm
    {
        /// <summary>
        /// Holds "あり" when question 5 or 6 was answered b, c or d, and "" otherwise; it is
        /// rewritten only inside GetScoreLabelText, so it reflects the answers as of the last label
        /// refresh.
        /// </summary>
        string haikai;
        #region properties
        public string Haikai { get { return haikai; } set { haikai = value; } }
        #endregion properties

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MonsinDASCEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(944, 682);
            this.Name = "MonsinDASCEntryForm";
            this.QuestionsType = "DASC";
            this.Text = "DASC入力";
            this.ZeroScoreText = "-";
			this.ResumeLayout(false);

        }

        System.ComponentModel.IContainer components = null;

        public MonsinDASCEntryForm() {
            InitializeComponent();

        }

        protected override void InitGrid()
        {
            base.InitGrid();

            // Each column takes its lowercase letter, uppercase letter or digit; for example b, B
            // and 2 all select column "2".
            ValuesAndColumns["1"].Chars = new List<string>(new string[] { "a", "A", "1" });
            ValuesAndColumns["2"].Chars = new List<string>(new string[] { "b", "B", "2" });
            ValuesAndColumns["3"].Chars = new List<string>(new string[] { "c", "C", "3" });
            ValuesAndColumns["4"].Chars = new List<string>(new string[] { "d", "D", "4" });
        }

        protected override void RefreshScoreLabel()
        {
            base.RefreshScoreLabel();
        }
        protected override string GetScoreLabelText()
        {
            SetHaikaiFlag();

            return base.GetScoreLabelText();
        }

        /// <summary>
        /// 廃棄処理  　設問5 or 6 の回答が 'b','c','d' のどれかであれば廃棄
        /// </summary>
        private void SetHaikaiFlag()
        {
            Haikai = "";

            int[] questionNos = { 5, 6 };

            foreach (int questionNo in questionNos)
            {
                foreach (string s in new string[] { "b", "c", "d" })
                {
                    if (s.Equals(GetAnswer(questionNo)))
                    {
                        Haikai = "あり";
                        return;
                    }
                }
            }
        }
    }
}
