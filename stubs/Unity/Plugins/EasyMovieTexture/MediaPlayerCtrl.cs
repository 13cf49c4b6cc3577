// Stand-in for the Easy Movie Texture video player: Load keeps the file name, and the movie
// "ends" (OnEnd fires once) on the first Play after loading. Nothing is shown.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public delegate void VideoEnd();

	public VideoEnd OnEnd;
	public string FileName;
	bool ended;

	public void Load(string fileName)
	{
		FileName = fileName;
		ended = false;
	}

	public void Play()
	{
		if(ended || FileName == null) return;
		ended = true;
		OnEnd?.Invoke();
	}
}
