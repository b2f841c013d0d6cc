/// <summary>
/// The big boss: it patrols, takes damage, dies and drops as a mini-boss does.
/// </summary>
public class BossMulti : Boss_Mini
{
}
