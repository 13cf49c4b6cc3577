// Stand-in for the WWWKit plugin: one request through the engine's WWW, run as a coroutine on
// its owner. Exactly one callback fires, on a later frame: OnDone, OnFail when the transfer
// reports an error, or OnDisposed when Timeout seconds pass first. A request with a body is a
// POST of that body; without one it is a GET.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WWWKit
{
	public class WWWClient
	{
		public delegate void FinishedDelegate(WWW www);
		public delegate void DisposedDelegate();

		readonly MonoBehaviour owner;
		readonly string url;
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		byte[] body;

		public float Timeout = -1f;
		public FinishedDelegate OnDone;
		public FinishedDelegate OnFail;
		public DisposedDelegate OnDisposed;

		public WWWClient(MonoBehaviour owner, string url)
		{
			this.owner = owner;
			this.url = url;
		}

		public void AddHeader(string name, string value)
		{
			headers[name] = value;
		}

		public void AddBinaryData(byte[] data)
		{
			body = data;
		}

		public void Request()
		{
			owner.StartCoroutine(Run());
		}

		IEnumerator Run()
		{
			WWW www = new WWW(url, body, headers);
			float started = Time.realtimeSinceStartup;
			while(!www.isDone) {
				if(Timeout > 0f && Time.realtimeSinceStartup - started > Timeout) {
					OnDisposed?.Invoke();
					yield break;
				}
				yield return null;
			}
			if(string.IsNullOrEmpty(www.error)) OnDone?.Invoke(www);
			else OnFail?.Invoke(www);
		}
	}
}
