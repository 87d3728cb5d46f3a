using System;

[Serializable]
public class PresentModel
{
	public int id;
	public string item;
	public int count;
	public string message;
}
