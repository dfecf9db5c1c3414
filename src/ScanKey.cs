/// <summary>
/// Carries the fields of one scan entry through plain pass-through properties, some named unlike
/// their fields: Label uses mPath, IsFlagged uses mProcessIssue, Extra uses mKey. ToCompositeKey
/// joins the TraceType name and an underscore with EnumerableExtensions.GetGeneratedMd5OfItem
/// applied to the SubType name followed by Label, so PathType, IsFlagged and Extra never change the
/// key.
/// </summary>
public sealed class ScanKey
{
	public ElraRo.Base.eSubTypes SubType
	{
		get
		{
			return this.mSubType;
		}
		set
		{
			this.mSubType = value;
		}
	}

	public ElraRo.JunkBase.eJunkTraceType TraceType
	{
		get
		{
			return this.mTraceType;
		}
		set
		{
			this.mTraceType = value;
		}
	}

	public ElraRo.JunkBase.ePathType PathType
	{
		get
		{
			return this.mPathType;
		}
		set
		{
			this.mPathType = value;
		}
	}

	public string Label
	{
		get
		{
			return this.mPath;
		}
		set
		{
			this.mPath = value;
		}
	}

	public bool IsFlagged
	{
		get
		{
			return this.mProcessIssue;
		}
		set
		{
			this.mProcessIssue = value;
		}
	}

	public string Extra
	{
		get
		{
			return this.mKey;
		}
		set
		{
			this.mKey = value;
		}
	}

	public string ToCompositeKey()
	{
		return string.Format("{0}_{1}", this.TraceType, EnumerableExtensions.GetGeneratedMd5OfItem(this.SubType + this.Label));
	}

	private ElraRo.Base.eSubTypes mSubType;

	private ElraRo.JunkBase.eJunkTraceType mTraceType;

	private ElraRo.JunkBase.ePathType mPathType;

	private string mPath;

	private bool mProcessIssue;

	private string mKey;
}
