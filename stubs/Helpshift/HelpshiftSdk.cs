// Stand-in for the Helpshift SDK for Unity: keeps the user, the meta data and what was asked to be shown.
using System.Collections.Generic;
using UnityEngine;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		static readonly HelpshiftSdk instance = new HelpshiftSdk();

		public bool installed;
		public string name, email, shown;
		public Dictionary<string, object> meta;

		public static HelpshiftSdk getInstance() { return instance; }

		public void install() { installed = true; }
		public void setNameAndEmail(string userName, string userEmail) { name = userName; email = userEmail; }
		public void updateMetaData(Dictionary<string, object> metaData) { meta = metaData; }
		/// <summary>
		/// Always 0 here and isAsync is ignored, unlike the real SDK, which counts unread messages.
		/// </summary>
		public int getNotificationCount(bool isAsync) { return 0; }

		public void showFAQs() { Show("FAQs"); }
		public void showFAQsWithMeta(Dictionary<string, object> metaData) { meta = metaData; showFAQs(); }
		public void showFAQSection(string sectionPublishId) { Show("FAQ section " + sectionPublishId); }
		public void showFAQSectionWithMeta(string sectionPublishId, Dictionary<string, object> metaData) { meta = metaData; showFAQSection(sectionPublishId); }
		public void showSingleFAQ(string questionPublishId) { Show("FAQ " + questionPublishId); }
		public void showSingleFAQWithMeta(string questionPublishId, Dictionary<string, object> metaData) { meta = metaData; showSingleFAQ(questionPublishId); }
		public void showConversation() { Show("conversation"); }
		public void showConversationWithMeta(Dictionary<string, object> metaData) { meta = metaData; showConversation(); }

		void Show(string what) { shown = what; Debug.Log("Helpshift: " + shown + " shown, meta " + SdkLog.Params(meta)); }
	}
}
