/// <summary>
/// Adds nothing to GirlCharacterScript; its body, face and look switching are inherited as they
/// are.
/// </summary>
public class Danbi_script : GirlCharacterScript { }
