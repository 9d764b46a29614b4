namespace UChecklist {
    /// <summary>
    /// How the deadline of an item recurs. ItemList sorts by subtracting the values, so the order
    /// matters.
    /// </summary>
    public enum DeadlineMode {
        None,
        Fixed,
        RecurDaily,
        RecurWeekly,
        RecurMonthly,
        RecurYearly,
    }

    /// <summary>
    /// The priority of an item, shown and weighted as its number.
    /// </summary>
    public enum ItemPriority {
        P1 = 1,
        P2 = 2,
        P3 = 3,
        P4 = 4,
        P5 = 5,
    }

    /// <summary>
    /// The keys that a list can be sorted by.
    /// </summary>
    public enum SortBy {
        Deadline,
        DeadlineMode,
        NextDeadline,
        Priority,
        Tags,
        Text,
        TimeArchived,
        TimeChecked,
        TimeCreated,
        TimeModified,
        Remark,
    }

    /// <summary>
    /// Which items the main list shows.
    /// </summary>
    public enum ViewMode {
        Both,
        Recurring,
        NonRecurring,
    }

    /// <summary>
    /// What a synchronisation does with one item.
    /// </summary>
    public enum SyncAction {
        Add,
        Update,
        Delete,
    }
}
