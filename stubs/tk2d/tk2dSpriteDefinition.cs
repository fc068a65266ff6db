// Stand-in for tk2dSpriteDefinition (2D Toolkit): describes one sprite; here only its name.
public class tk2dSpriteDefinition
{
	public string name;

	public tk2dSpriteDefinition(string name)
	{
		this.name = name;
	}
}
