/// <summary>
/// Inherits GirlCharacterScript unchanged, so this portrait shows and switches looks like every
/// other.
/// </summary>
public class Daeun_script : GirlCharacterScript { }
