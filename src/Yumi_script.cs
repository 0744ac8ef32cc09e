/// <summary>
/// Takes all behavior from GirlCharacterScript; nothing is overridden or added here.
/// </summary>
public class Yumi_script : GirlCharacterScript { }
