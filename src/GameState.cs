/// <summary>
/// Round flags shared by the book, camera, clock and drawing scripts.
/// </summary>
public class GameState : Singleton<GameState>
{
	public bool glyphSelected = false;
	public bool summon = false;
	public bool timeOut = false;
	public bool showGlyph = false;
	public bool endGame = false;
}
