// Stand-in for the Mobile Native Pop-ups plugin: a native message or dialog stays open, showing
// its title and text to the host, until the host answers it; then OnComplete fires.
using System;

public enum MNDialogResult
{
	YES,
	NO,
}

public class MobileNativeMessage
{
	public static MobileNativeMessage Open;

	public readonly string Title;
	public readonly string Message;
	public Action OnComplete;

	public MobileNativeMessage(string title, string message)
	{
		Title = title;
		Message = message;
		Open = this;
	}

	// The host's tap on OK.
	public void Answer()
	{
		Open = null;
		OnComplete?.Invoke();
	}
}

public class MobileNativeDialog
{
	public static MobileNativeDialog Open;

	public readonly string Title;
	public readonly string Message;
	public Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message)
	{
		Title = title;
		Message = message;
		Open = this;
	}

	// The host's tap on YES or NO.
	public void Answer(MNDialogResult result)
	{
		Open = null;
		OnComplete?.Invoke(result);
	}
}
