// Stand-in for UniWebView: a web view that shows nothing here. It prints what it opens, and Close
// (the user's back button) asks OnWebViewShouldClose.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public string url;
	public bool open, toolBar;

	public void Load()
	{
		open = true;
		Console.WriteLine("web view opens " + url);
	}

	public void ShowToolBar(bool animate) => toolBar = true;

	public void Close()
	{
		if (OnWebViewShouldClose == null || OnWebViewShouldClose(this))
			open = toolBar = false;
		Console.WriteLine(open ? "web view stays open" : "web view closed");
	}
}
