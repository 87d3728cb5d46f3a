public static class ExplorerParameterSettings
{
	public static int EXPLORER_UNLOCK_LV = 25;
}
