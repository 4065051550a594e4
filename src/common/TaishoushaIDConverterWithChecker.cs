/*
 * Validates an old TaishoushaID before handing it to the inherited conversion, and returns null
 * instead of converting when the check fails. Each Convert call overwrites ConvertErrorStatus, so
 * ConvertErrorText describes only the most recent call. Before any call the status is OK, the
 * enum's default value.
 */
using System;
using System.Text;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// チェック機能付きのTaishoushaIDConverter
    /// 対象者IDのチェックを行ってから、基底クラスによる変換を呼び出す
    /// </summary>
    public class TaishoushaIDConverterWithChecker : TaishoushaIDConverter
    {
        /// <summary>
        /// エラー状態の定数定義
        /// </summary>
        public enum ErrorStatus
        {
            OK,
            TooShort,
            NotMatch
        }

        public ErrorStatus ConvertErrorStatus { get; private set; }

        public string ConvertErrorText
        {
            get
            {
                switch(ConvertErrorStatus)
                {
                    case ErrorStatus.OK:
                        return "";
                    case ErrorStatus.TooShort:
                        return "チームIDが短い";
                    case ErrorStatus.NotMatch:
                        return "チームID不一致";
                    default:
                        // Reached only for values cast outside the declared members.
                        return string.Format("不明なエラー({0})", ConvertErrorStatus);
                }
            }
        }

        public TaishoushaIDConverterWithChecker(string oldTeamID, string newTeamID) : base(oldTeamID, newTeamID) { }

        /// <summary>
        /// 対象者IDの更新。チェックしてから、正しく更新できた場合は更新後対象者IDを返す。
        /// 異常だった場合はnullを返し、ConvertErrorStatus/ConvertErrorTextでエラー内容を確認できる。
        /// </summary>
        /// <param name="oldTaishoushaID">更新前対象者ID</param>
        /// <returns>更新後対象者ID。変換できなかった場合はnull</returns>
        public override string Convert(string oldTaishoushaID)
        {
            // The status is stored before branching, so a later successful call clears an earlier
            // error.
            ConvertErrorStatus = CheckID(oldTaishoushaID);
            if(ConvertErrorStatus == ErrorStatus.OK)
            {
                return base.Convert(oldTaishoushaID);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// IDのエラーチェック。
        /// 派生クラスでoverride可能
        /// </summary>
        /// <param name="oldTaishoushaID">更新前対象者ID</param>
        /// <returns>エラー状態</returns>
        protected virtual ErrorStatus CheckID(string oldTaishoushaID)
        {
            // The ID must be longer than the inherited lengthToReplace, so at least one character
            // remains after the prefix. Its first lengthToReplace characters must equal oldTeamID
            // in an ordinal, case-sensitive comparison. Example with lengthToReplace 4 and
            // oldTeamID "ABCD": "ABCD" is TooShort, "ABCE12" is NotMatch, and "ABCD12" is OK.
            if(string.IsNullOrEmpty(oldTaishoushaID))
            {
                return ErrorStatus.TooShort;
            }
            else if(oldTaishoushaID.Length <= lengthToReplace)
            {
                return ErrorStatus.TooShort;
            }
            else if(!oldTaishoushaID.Substring(0, lengthToReplace).Equals(oldTeamID))
            {
                return ErrorStatus.NotMatch;
            }
            else return ErrorStatus.OK;
        }
    }
}
