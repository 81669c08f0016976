/*
 * Holds one side-menu entry: its text, its icon, the page type it opens, a selection flag and a
 * loading flag.
 */
using System;

namespace RenbeRex.GaltaZa.MasterDetail {
    public class MenuItem {
        public MenuItem() {
            // Defaults to true; only the two maintenance entries in MenuListData set it to false.
            AutoCloseLoading = true;
        }

        public string Title {
            get;
            set;
        }
        public string Info {
            get;
            set;
        }
        public string IconSource {
            get;
            set;
        }
        public Type TargetType {
            get;
            set;
        }

        public bool Selected {
            get;
            set;
        }

        public bool AutoCloseLoading {
            get;
            set;
        }
    }
}
