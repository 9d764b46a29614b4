using System.Windows.Forms;

namespace UChecklist {
	public class FormHistory : Form {
		public bool Execute() { return false; }
		public bool Execute(Item item) { return false; }
		public bool Execute(Item[] items) { return false; }
	}
}
