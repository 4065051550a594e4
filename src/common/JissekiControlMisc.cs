/*
 * Clears a control's modified flag only when the control implements IJissekiValueControl; any
 * other control is left unchanged.
 */
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class JissekiControlMisc
    {
        public static void ClearModifiedFlag(Control c)
        {
            if (c is IJissekiValueControl)
            {
                ((IJissekiValueControl)c).ClearModifiedFlag();
            }
        }
    }
}
