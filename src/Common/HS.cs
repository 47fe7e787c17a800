/*
 * Keeps one persistent Helpshift wrapper alive across scenes and passes FAQ, conversation and
 * metadata calls on to the Helpshift SDK. After the first scene loads, AfterSceneLoad creates the
 * GameObject if no instance exists. Awake registers the singleton and Start fetches and installs
 * the SDK, so public calls made before Start find sdk unset. Session begin and end notifications
 * update IsSessionActive and raise the static events.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	public class HS : MonoBehaviour
	{
		private const string		GameObjectName = "[HS (Helpshift)]";

		/// <summary>
		/// The events are static, so their handlers stay subscribed even when Instance changes.
		/// </summary>
		public static event System.Action	onSessionBegan;
		public static event System.Action	onSessionEnded;

		private Helpshift.HelpshiftSdk	sdk;

		public static HS			Instance { get; private set; }

		public bool					IsSessionActive { get; private set; }


		private void Awake()
		{
			Instance        = this;
			IsSessionActive = false;

			DontDestroyOnLoad(this.gameObject);
		}

		private void OnDestroy()
		{
			Instance        = null;
		}

		private void Start()
		{
			sdk             = Helpshift.HelpshiftSdk.getInstance();
			sdk.install();
		}


		public void SetNameAndEmail(string name, string email)
		{
			sdk.setNameAndEmail(name, email);
		}

		public void ShowFAQs(Dictionary<string, object> meta = null)
		{
			// A null meta picks the plain SDK call; otherwise the WithMeta variant is used, and
			// the other Show methods follow the same rule.
			if(meta == null)
				sdk.showFAQs();
			else
				sdk.showFAQsWithMeta(meta);
		}

		public void ShowFAQSection(string id, Dictionary<string, object> meta = null)
		{
			if(meta == null)
				sdk.showFAQSection(id);
			else
				sdk.showFAQSectionWithMeta(id, meta);
		}

		public void ShowSingleFAQ(string id, Dictionary<string, object> meta = null)
		{
			if(meta == null)
				sdk.showSingleFAQ(id);
			else
				sdk.showSingleFAQWithMeta(id, meta);
		}

		public void ShowConversation(Dictionary<string, object> meta = null)
		{
			if(meta == null)
				sdk.showConversation();
			else
				sdk.showConversationWithMeta(meta);
		}

		public void UpdateMetaData(Dictionary<string, object> meta)
		{
			sdk.updateMetaData(meta);
		}

		public int GetLocalUnreadNotificationCount()
		{
			return sdk.getNotificationCount(false);
		}


		/// <summary>
		/// These take a string argument, ignore it, and forward to SessionBegan or SessionEnded.
		/// </summary>
		private void helpshiftSessionBegan(string s)
		{
			SessionBegan();
		}

		private void helpshiftSessionEnded(string s)
		{
			SessionEnded();
		}

		private void updateMetaData(string s)
		{
		}

		private void newConversationStarted(string s)
		{
		}

		private void userRepliedToConversation(string s)
		{
		}


		private void SessionBegan()
		{
			// The flag is set before the event fires, so handlers read the new state.
			IsSessionActive = true;

			if(onSessionBegan != null)
				onSessionBegan();
		}

		private void SessionEnded()
		{
			IsSessionActive = false;

			if(onSessionEnded != null)
				onSessionEnded();
		}

		/// <summary>
		/// The Conditional attributes remove calls to this method unless DEVELOPMENT_BUILD or
		/// UNITY_EDITOR is defined.
		/// </summary>
		[System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void DumpMeta(Dictionary<string, object> meta)
		{
			if(meta == null)
				return;

			Prime31.Utils.logObject(meta);
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
		private static void AfterSceneLoad()
		{
			if(Instance == null)
			{
				new GameObject(GameObjectName, typeof(HS));
			}
		}
	}
}
