using System;
using System.Collections.Generic;

[Serializable]
public class PresentListModel
{
	public List<PresentModel> presents = new List<PresentModel>();
}
