// Stand-in for tk2dTextMesh (2D Toolkit): a text label; Commit shows the text (printed as a log line).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] private string _text = "";
	[SerializeField] private int _textureGradient;

	// The text last shown by Commit on this object (not copied by Instantiate: a copy shows its text anew; a hidden
	// text shows it anew once it is back).
	private string shownText;

	private void OnDisable()
	{
		shownText = null;
	}

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	// Index of the gradient the font is drawn with.
	public int textureGradient
	{
		get { return _textureGradient; }
		set { _textureGradient = value; }
	}

	// Shows the current text: prints "Text <object>: <text>" (line breaks as \n) when it differs from the text shown last.
	public void Commit()
	{
		if (_text == shownText)
		{
			return;
		}
		shownText = _text;
		string oneLine = _text == null ? "" : _text.Replace("\r", "").Replace("\n", "\\n");
		Debug.Log("Text " + gameObject.name + ": " + oneLine);
	}
}
