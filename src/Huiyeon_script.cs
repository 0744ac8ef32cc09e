/// <summary>
/// An empty subclass: everything comes from GirlCharacterScript's portrait code.
/// </summary>
public class Huiyeon_script : GirlCharacterScript { }
