/// <summary>
/// Plain data for one campaign popup, holding its text, icon, button labels and their actions, plus
/// source, id and flags.
/// </summary>
public class ServerCampaignSettings {
	public IAPSource source;
	public int id;
	public string title = string.Empty;
	public string content = string.Empty;
	public string icon = string.Empty;
	public string btn1 = string.Empty;
	public string btn2 = string.Empty;
	public string btn1Action = string.Empty;
	public string btn2Action = string.Empty;
	public int storeBadge = 0;
	public bool sessionEnabled = true;
	
	public override string ToString() {
		// Newlines in content are escaped as \n so the whole record logs on a single line.
		return string.Format("source={0} id={1} title={2} content={3} icon={4} btn1={5} btn2={6} btn1Action={7} btn2Action={8} storeBadge={9} enabled={10}", 
		                     source, id, title, content.Replace("\n", "\\n"), icon, btn1, btn2, btn1Action, btn2Action, storeBadge, sessionEnabled);
	}
}
