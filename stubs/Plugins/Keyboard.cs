// Stands in for the device keyboard: Open shows it for this field, and the text typed (the host's "type" command calls
// Keyboard.Type) is what it returns. A TextMesh on the field shows the text as '*'.
using System;
using UnityEngine;

public class Keyboard : MonoBehaviour
{
	public enum RESULT
	{
		SUCCESS,
		CANCEL
	}

	static Keyboard sOpen;

	string m_Text = string.Empty;
	Action<RESULT, string> m_Callback;

	public void Open(Action<RESULT, string> callback)
	{
		if (sOpen != null && sOpen != this)
			sOpen.Close(RESULT.CANCEL);
		sOpen = this;
		m_Callback = callback;
	}

	/// <summary>Hands the text to the open keyboard, which closes with it.</summary>
	public static void Type(string text)
	{
		if (sOpen == null)
			return;
		sOpen.SetText(text);
		sOpen.Close(RESULT.SUCCESS);
	}

	public string GetText()
	{
		return m_Text;
	}

	public void Clear()
	{
		SetText(string.Empty);
	}

	void SetText(string text)
	{
		m_Text = text;
		TextMesh mesh = GetComponent<TextMesh>();
		if (mesh != null)
			mesh.text = new string('*', text.Length);
	}

	void Close(RESULT result)
	{
		sOpen = null;
		Action<RESULT, string> callback = m_Callback;
		m_Callback = null;
		if (callback != null)
			callback(result, m_Text);
	}
}
