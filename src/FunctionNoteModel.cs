/*
 * A serializable list of function note entries, starting empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FunctionNoteModel
{
	public List<FunctionNoteElementModel> elements = new List<FunctionNoteElementModel>();
}
