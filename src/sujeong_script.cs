/// <summary>
/// Inherits GirlCharacterScript unchanged, with the same body and face sprite handling.
/// </summary>
public class sujeong_script : GirlCharacterScript { }
