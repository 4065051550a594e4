/*
 * Declares contracts for entry controls: a modified flag that can be cleared, values set and read
 * by item ID and repeat number, and a panel that reports its cost.
 */
using System.Collections.Generic;

using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 変更フラグを持つ入力コントロール
    /// </summary>
    public interface IJissekiSingleValueControl
    {
        bool Modified { get; }
        /// <summary>
        /// Clears the flag so the control no longer counts as changed, as a group panel does after
        /// saving.
        /// </summary>
        void ClearModifiedFlag();
    }

    /// <summary>
    /// 複数の実績値を扱う入力コントロール
    /// </summary>
    public interface IJissekiValueControl : IJissekiSingleValueControl
    {
        void SetValue(int itemID, int itemSubNo, string value);
        /// <summary>
        /// Returns the entered values keyed by item and repeat number.
        /// </summary>
        Dictionary<JissekiItemKey, string> GetValues();
    }

    /// <summary>
    /// 費用を持つグループパネル
    /// </summary>
    public interface IHiyouGroupPanel
    {
        object GetHiyou();
    }
}
