/// <summary>
/// Implementers get a game exit notice and a separate OnNo3rd callback.
/// </summary>
public interface ExitCallback 
{
	void OnGameExit();
	
	void OnNo3rd();
}
