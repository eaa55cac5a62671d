/// <summary>
/// The training hero, saved and reset by General, Loading and ETCMenu.
/// </summary>
public class TrainChange {
	public static int TrainHero;
}
