/*
 * Dialog base with four checked lists (nendoList, teamList, cityList, prefList) that relays their
 * checkbox clicks as two events. Clicks in nendoList raise NendoCheckBoxClicked, and clicks in the
 * other three raise TeamCheckBoxClicked. PerformCheckBoxClick raises the same events from code,
 * and the apply button's click is forwarded as ApplyButtonClicked.
 */
using System;
using System.ComponentModel;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
    public partial class TeamSelectorFormBase : BaseForm {
        /// <summary>
        /// Carries the clicked list item to the event subscribers; the parameterless constructor
        /// leaves Args null.
        /// </summary>
        public class CheckedListItemClickedEventArgs : EventArgs {
            public CheckedListItem<string, string> Args;
            public CheckedListItemClickedEventArgs() { }
            public CheckedListItemClickedEventArgs(CheckedListItem<string, string> args) {
                Args = args;
            }
        }
        private TeamSelectMode mode = TeamSelectMode.NA;
        /// <summary>
        /// Defaults to NA, while the designer makes every list multi-select, so the lists stay
        /// multi-select until this property is assigned.
        /// </summary>
        [DefaultValue(TeamSelectMode.NA)]
        public TeamSelectMode TeamSelectMode {
            get {
                return mode;
            }
            set {
                mode = value;
                // Only Multi enables multi-select; NA or any other value switches all four lists
                // to single selection.
                bool multiSelect = (value == TeamSelectMode.Multi);
                foreach (CheckedListViewEx view in new CheckedListViewEx[] { nendoList, teamList, cityList, prefList }) {
                    view.MultiSelect = multiSelect;
                }
            }
        }
        public event EventHandler<CheckedListItemClickedEventArgs> NendoCheckBoxClicked;
        public event EventHandler<CheckedListItemClickedEventArgs> TeamCheckBoxClicked;

        public TeamSelectorFormBase() {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by teamList, cityList and prefList, so subscribers must use sender to tell which
        /// list was clicked.
        /// </summary>
        private void prefList_CheckBoxClicked(object sender, CheckedListItemClickedEventArgs e) {
            if (TeamCheckBoxClicked != null) {
                TeamCheckBoxClicked(sender, e);
            }
        }
        private void nendoList_CheckBoxClicked(object sender, CheckedListItemClickedEventArgs e) {
            if (NendoCheckBoxClicked != null) {
                NendoCheckBoxClicked(sender, e);
            }
        }

        /// <summary>
        /// Any view other than nendoList goes to TeamCheckBoxClicked, including a view that is not
        /// on this form.
        /// </summary>
        public void PerformCheckBoxClick(CheckedListViewEx view, CheckedListItem<string, string> item) {
            if (view == nendoList) {
                if (NendoCheckBoxClicked != null) {
                    NendoCheckBoxClicked(view, new CheckedListItemClickedEventArgs(item));
                }
            }
            else {
                if (TeamCheckBoxClicked != null) {
                    TeamCheckBoxClicked(view, new CheckedListItemClickedEventArgs(item));
                }
            }
        }

        /// <summary>
        /// Forwards the click unchanged, with the apply button as sender.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e) {
            if (ApplyButtonClicked != null) {
                ApplyButtonClicked(sender, e);
            }
        }
        public event EventHandler ApplyButtonClicked;
    }
}
