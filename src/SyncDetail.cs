/*
 * Describes one proposed synchronisation change: the item before, the item after, the kind of
 * action and whether it is selected to be applied. The action controls what callers see, since
 * OriginalItem is hidden for an add and NewItem for a delete, and SyncActionToStr supplies the
 * StringRes text for an action.
 */
namespace UChecklist
{
    public class SyncDetail
    {
        private Item originalItem;
        public Item OriginalItem
        {
            // The stored item is kept but hidden while the action is Add, so changing SyncAction
            // later exposes it again.
            get { return syncAction == SyncAction.Add ? null : originalItem; }
            set { originalItem = value; }
        }

        private SyncAction syncAction;
        public SyncAction SyncAction
        {
            get { return syncAction; }
            set { syncAction = value; }
        }

        private Item newItem;
        public Item NewItem
        {
            // There is no setter, so only the constructor supplies this item; a Delete action
            // makes the getter return null.
            get { return syncAction == SyncAction.Delete ? null : newItem; }
        }

        private bool doSync;
        public bool DoSync
        {
            get { return doSync; }
            set { doSync = value; }
        }

        public SyncDetail(
            Item originalItem, 
            SyncAction action,
            Item newItem,
            bool doSync)
        {
            this.originalItem = originalItem;
            this.syncAction = action;
            this.newItem = newItem;
            this.doSync = doSync;
        }

        public SyncDetail()
        { }

        public static string SyncActionToStr(SyncAction action)
        {
            switch (action)
            {
                case SyncAction.Add:
                    return StringRes.S_SYNC_ACTION_ADD;

                case SyncAction.Delete:
                    return StringRes.S_SYNC_ACTION_DELETE;

                // Every value other than Add and Delete, including undefined ones, gets the update
                // text.
                default:
                    return StringRes.S_SYNC_ACTION_UPDATE;
            }
        }
    }
}
