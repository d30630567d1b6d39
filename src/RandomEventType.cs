/// <summary>
/// The kinds of random event, named as the type column of the random event sheet
/// (GoogleFu.DB_RandomEvents) spells them, so a row's text parses with Enum.Parse. Gain* are the
/// good events, Lose* the bad ones.
/// </summary>
public enum RandomEventType
{
	GainHyperbits,
	GainMoney,
	GainPassive,
	GainTap,
	LoseInvestment,
	LoseLevel,
	LoseMoney,
	LosePassive
}
