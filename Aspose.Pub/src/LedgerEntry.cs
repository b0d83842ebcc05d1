/// <summary>
/// Mutable record of one ledger entry with get/set pairs for timestamp, sequence, amount, title,
/// note, code and active flag; unset numbers are 0, the flag is false and strings are null.
/// EntryCollection.ToXml skips null strings but always writes the numbers and the flag.
/// </summary>
internal sealed class LedgerEntry
{
	public long GetTimestamp()
	{
		return this.timestamp;
	}

	public void SetTimestamp(long value)
	{
		this.timestamp = value;
	}

	public long GetSequence()
	{
		return this.sequence;
	}

	public void SetSequence(long value)
	{
		this.sequence = value;
	}

	public decimal GetAmount()
	{
		return this.amount;
	}

	public void SetAmount(decimal value)
	{
		this.amount = value;
	}

	public string GetTitle()
	{
		return this.title;
	}

	public void SetTitle(string newValue)
	{
		this.title = newValue;
	}

	public string GetNote()
	{
		return this.note;
	}

	public void SetNote(string newValue)
	{
		this.note = newValue;
	}

	public string GetCode()
	{
		return this.code;
	}

	public void SetCode(string newValue)
	{
		this.code = newValue;
	}

	public bool GetIsActive()
	{
		return this.isActive;
	}

	public void SetIsActive(bool value)
	{
		this.isActive = value;
	}

	private long timestamp;

	private long sequence;

	private decimal amount;

	private string title;

	private string note;

	private string code;

	private bool isActive;
}
