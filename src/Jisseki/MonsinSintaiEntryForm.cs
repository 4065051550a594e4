/*
 * A MonsinEntryForm whose designer code sets QuestionsType "DASC" and ZeroScoreText "-".
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    public partial class MonsinSintaiEntryForm : MonsinEntryForm
    {
        public MonsinSintaiEntryForm()
        {
            InitializeComponent();
        }
    }
}
