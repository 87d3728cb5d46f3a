public static class ExplorerParameterSettings
{
	public static float ORDER_SCOOP_RATE = 0.05f;
}
