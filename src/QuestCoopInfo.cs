/// <summary>
/// One helper (friend or traveller) of the quest support list, as the server sends it.
/// rest_time is in minutes.
/// </summary>
public class QuestCoopInfo
{
	public int		coop_id;
	public int		card_id;
	public int		card_level;
	public int		coop_level;
	public string	coop_name;
	public int		friend_point;
	public int		rest_time;
	public int		skill_level;
	public int		skill_exp;
}
