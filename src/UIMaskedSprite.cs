/// <summary>
/// A heart of the game bar; masked, it shows empty.
/// </summary>
public class UIMaskedSprite : UI2DSprite
{
    public bool isMasked;
}
