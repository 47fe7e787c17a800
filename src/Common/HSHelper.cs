/*
 * Stores the tags as a string array under the hs-tags metadata key; Dictionary.Add throws if that
 * key is already present.
 */
using System.Collections.Generic;

namespace Common {
	public static class HSHelper {
		public static void AddTags(Dictionary<string, object> meta, params string[] tags) {
			meta.Add("hs-tags", tags);
		}

		public static void AddTags(Dictionary<string, object> meta, List<string> tags) {
			meta.Add("hs-tags", tags.ToArray());
		}
	}
}
