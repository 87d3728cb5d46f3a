using UnityEngine;

/// <summary>
/// Text over a TextMesh: set directly or by GameString key (m_KeyString is shown on start unless a text was set). The outline
/// meshes repeat the text in their own colour.
/// </summary>
public class TextMeshHelper : MonoBehaviour
{
	public string m_KeyString;
	public TextMesh[] m_Outlines = new TextMesh[0];
	bool m_TextSet;

	TextMesh textMesh
	{
		get { return GetComponent<TextMesh>(); }
	}

	public string text
	{
		get { return textMesh.text; }
		set { SetText(value); }
	}

	public Color Color
	{
		get { return textMesh.color; }
		set { textMesh.color = value; }
	}

	public Color OutlineColor
	{
		set
		{
			foreach (TextMesh outline in m_Outlines)
				outline.color = value;
		}
	}

	public void SetColor(Color color)
	{
		textMesh.color = color;
	}

	/// <summary>Sets the alpha of the text and its outlines.</summary>
	public void SetAlpha(float alpha)
	{
		Color color = textMesh.color;
		color.a = alpha;
		textMesh.color = color;
		foreach (TextMesh outline in m_Outlines)
		{
			color = outline.color;
			color.a = alpha;
			outline.color = color;
		}
	}

	void Start()
	{
		if (!m_TextSet && !string.IsNullOrEmpty(m_KeyString))
			SetTextByKeyString(m_KeyString);
	}

	public void SetText(string str)
	{
		m_TextSet = true;
		textMesh.text = str;
		foreach (TextMesh outline in m_Outlines)
			outline.text = str;
	}

	public void SetTextByKeyString(string key, bool useKana = false, string suffix = "")
	{
		m_KeyString = key;
		SetText(GameString.GetString(key, useKana) + suffix);
	}

	public int GetTextLineCount()
	{
		return string.IsNullOrEmpty(textMesh.text) ? 0 : textMesh.text.Split('\n').Length;
	}
}
