/*
 * Shares a link with a title, a message and an image through the Facebook SDK, and forwards app
 * events to it. Post picks an image by Popup.comp.facebookposttype and passes HandleResult to
 * FB.ShareLink as its callback, which reports success through the static postSuccessfulAction. The
 * singleton comp is set in Start, so it is null until this component has started.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using P31RestKit;
using Facebook.Unity;
using System;

public class FacebookWBCW : MonoBehaviour {

    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscribers does nothing; this class
    /// only ever passes true.
    /// </summary>
    public static Action<bool, string> postSuccessfulAction = delegate(bool a, string b){};

	public static FacebookWBCW comp {
		get {
			return m_component;
		}
	}
	static FacebookWBCW m_component = null;
	void Start(){
		m_component = this;

	}

	public void Post(string messagetopost){
        bool useDeepLink = true;
        string MainUrl = Dravevia.TextHandler.GetString("facebookimagetextMess");
        string ImageUrl = string.Empty;
        string systemLang = Example.systemLanguage;
        bool isNative = false;
        // Post types 0 and 1 each choose one image address; any other value leaves the image
        // string empty.
        if (Popup.comp.facebookposttype == 0 && !isNative)
		{
			ImageUrl = "https://social-images.example/socialimages/PuzzleCompleted.png";
		}
		if (Popup.comp.facebookposttype == 1 && !isNative)
		{
			ImageUrl = "https://social-images.example/socialimages/QuestCompleted.png";
		}

        var data = new Dictionary<string, object>()
        {
            { "contentURL",  Dravevia.TextHandler.GetString("SDfacebooklinkURLMess") },
            { "title",  MainUrl},
            { "imageURL", ImageUrl },
            { "description", messagetopost }
        };

        if (useDeepLink)
        {
            FB.ShareLink(new Uri(Dravevia.TextHandler.GetString("SDfacebooklinkURLMess")), MainUrl, messagetopost, new Uri(ImageUrl), HandleResult);
        }



    }
    protected void HandleResult(IResult result)
    {
            if (result == null)
            {
                return;
            }

            // Success needs no error, no cancellation and a non-empty raw result; any other
            // outcome is dropped without calling postSuccessfulAction.
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult))
            {
                postSuccessfulAction( true, string.Empty);
            }
	}

	/// <summary>
	/// A purchase is logged with the last purchased price tier as its value, other events with no
	/// value; duplicate parameter keys make Dictionary.Add throw.
	/// </summary>
	public void LogEvent(string eventName, FAA.EventParameters eventParams){
		var data = new Dictionary<string, object>();
		foreach (var item in eventParams) {
			data.Add(item.Key, item.Value);
		}
		// string.Compare returns 0 only for an equal string, so only this exact event name carries
		// the tier value, cast to float as the logged amount.
		if (0 == string.Compare (eventName, "FE_PURCHASE_MADE")) {
			FB.LogAppEvent(eventName, (float)PlayerProgress.lastPurchasedIAPTier, data );
		} else {
			FB.LogAppEvent(eventName, null, data);
		}
	}
}
