// Stand-in for the unity-webview plugin: the web view keeps its URL, margins and visibility for
// the host to show. Nothing is rendered.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string message);

	public Callback OnMessage;
	public string Url;
	public bool Visible;
	public int[] Margins = new int[4];

	public void Init(Callback cb, bool transparent)
	{
		OnMessage = cb;
	}

	public void LoadURL(string url)
	{
		Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = new[] { left, top, right, bottom };
	}

	public void SetVisibility(bool visibility)
	{
		Visible = visibility;
	}
}
