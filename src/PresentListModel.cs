using System;

// The present list; the news dialog only asks for it.
[Serializable]
public class PresentListModel
{
}
