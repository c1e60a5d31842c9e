// Plain stand-in for the device's web view plug-in (Kogarasi.WebView), which cannot be had here: it
// keeps the URL it is given, and loads it when the person acts on the page (the host's signin).
using System;
using System.Net.Http;
using UnityEngine;

namespace Kogarasi.WebView {
    public interface IWebViewCallback {
        void onLoadStart(string url);
        void onLoadFinish(string url);
        void onLoadFail(string url);
    }

    public class WebViewBehavior : MonoBehaviour {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        IWebViewCallback callback;

        public string url { get; private set; }
        public bool visible { get; private set; }

        public void setCallback(IWebViewCallback callback) { this.callback = callback; }
        public void LoadURL(string url) { this.url = url; }
        public void SetVisibility(bool visibility) { visible = visibility; }
        public void SetMargins(int left, int top, int right, int bottom) { }

        /// <summary>Loads the page shown, following redirects, and tells the callback.</summary>
        public void Load() {
            callback.onLoadStart(url);
            try {
                using (HttpResponseMessage response = client.GetAsync(url).Result) {
                    callback.onLoadFinish(response.RequestMessage.RequestUri.ToString());
                }
            } catch (Exception) {
                callback.onLoadFail(url);
            }
        }
    }
}
