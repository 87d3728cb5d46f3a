public class FlowerBedSettings {
	public const int MAX_BUTTERFLY_COUNT = 2;
	public const float BUTTERFLY_REAPPER_TIME = 60.0f;
	public const int MAX_BUTTERFLY_COUNT_IN_TERM = 10;
	public const int BUTTERFLY_APPER_SEED_COUNT = 3;
	public const float BUTTERFLY_APPER_RATE = 0.1f;
}
