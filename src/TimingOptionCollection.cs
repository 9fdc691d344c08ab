/*
 * Typed list of TimingOption items built on CollectionBase. It casts items on read and adds typed
 * helpers; GetColumn and AddColumn simply forward to the indexer and Add.
 */
using System;
using System.Collections;

/// <summary>
/// Collection of TimingOption instances.
/// </summary>
internal sealed class TimingOptionCollection : CollectionBase
{
	public TimingOptionCollection() : base()
	{ }

	public TimingOption this[int index]
	{
		get
		{
			// An out-of-range index throws ArgumentOutOfRangeException from the underlying list.
			return (TimingOption)this.List[index];
		}
	}

	public TimingOption GetColumn(int index) => this[index];

	public TimingOption AddColumn(TimingOption value) => this.Add(value);

	public TimingOption Add(TimingOption value)
	{
		this.List.Add(value);

		return value;
	}

	public void AddRange(TimingOption[] value)
	{
		// A null array throws ArgumentNullException with "NullObject" as the parameter name, but
		// null entries inside the array are added as they are.
		if (value == null)
		{
			throw new ArgumentNullException("NullObject");
		}

		foreach (TimingOption item in value)
		{
			this.Add(item);
		}

		return;
	}

	public void Remove(TimingOption value)
	{
		this.List.Remove(value);
	}

	public int IndexOf(TimingOption value)
	{
		return this.List.IndexOf(value);
	}

	public void Insert(int index, TimingOption value)
	{
		TimingOption item = value;
		this.List.Insert(index, item);
		return;
	}

	public bool Contains(TimingOption value)
	{
		return this.List.Contains(value);
	}
}
