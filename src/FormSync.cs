using System.Windows.Forms;

namespace UChecklist {
	public class FormSync : Form {
		public bool Execute(ItemList itemList, FormMain form) { return false; }
	}
}
