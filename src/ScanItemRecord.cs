/*
 * Holds one row of scan history for data binding: each setter stores the value and then calls
 * NotifyBase's RaisePropertyChanged with the property's own name, even when the value is
 * unchanged.
 */
using System;

public sealed class ScanItemRecord : NotifyBase
{
	public ScanItemRecord()
	{
	}

	public string sGuid
	{
		get
		{
			return mSGuid;
		}
		set
		{
			mSGuid = value;
			// The name passed is the property's name, so renaming one means renaming the other.
			RaisePropertyChanged("sGuid");
		}
	}

	public DateTime ScanDate
	{
		get
		{
			return mScanDate;
		}
		set
		{
			mScanDate = value;
			RaisePropertyChanged("ScanDate");
		}
	}

	public string ItemFound
	{
		get
		{
			return mItemFound;
		}
		set
		{
			mItemFound = value;
			RaisePropertyChanged("ItemFound");
		}
	}

	public string ViewLog
	{
		get
		{
			return mViewLog;
		}
		set
		{
			mViewLog = value;
			RaisePropertyChanged("ViewLog");
		}
	}

	public bool bIsSelected
	{
		get
		{
			return mIsSelected;
		}
		set
		{
			mIsSelected = value;
			RaisePropertyChanged("bIsSelected");
		}
	}

	private string mSGuid;

	private DateTime mScanDate;

	private string mItemFound;

	private string mViewLog;

	private bool mIsSelected;
}
