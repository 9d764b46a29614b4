using System;
using System.Collections.Generic;

namespace UChecklist {
    /// <summary>
    /// The tags of one or more items, each once.
    /// </summary>
    public class TagList {
        List<string> tags = new List<string>();

        /// <summary>
        /// The tags gathered so far, in the order they were added.
        /// </summary>
        public string[] Tags {
            get { return tags.ToArray(); }
        }

        /// <summary>
        /// Add the tags of an item that are not in the list yet.
        /// </summary>
        /// <param name="item"></param>
        public void AddTags(Item item) {
            foreach ( string tag in item.Tags ) {
                if ( !Contains(tags.ToArray(), tag) )
                    tags.Add(tag);
            }
        }

        /// <summary>
        /// Check if a tag is in a list of tags, without regard to case.
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static bool Contains(string[] tags, string tag) {
            foreach ( string t in tags ) {
                if ( String.Compare(t, tag, StringComparison.OrdinalIgnoreCase) == 0 )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The tags joined with "; ".
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return String.Join("; ", tags.ToArray());
        }
    }
}
