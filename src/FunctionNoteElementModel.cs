/*
 * One function note entry: a function key and its enabled flag.
 */
using System;

[Serializable]
public class FunctionNoteElementModel
{
	public string functionKey;
	public bool isEnable;
}
