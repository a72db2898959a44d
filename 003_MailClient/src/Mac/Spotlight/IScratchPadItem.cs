namespace MailClient.Mac.Spotlight;

/// <summary>A note of indexing work left to do: a kind and key, with a number and a text as its value.</summary>
public interface IScratchPadItem : IRepositoryItem
{
	string? AccountId { get; }

	ScratchType ScratchType { get; }

	ItemType ItemType { get; }

	SubType SubType { get; }

	ulong UlongValue { get; set; }

	string? StringValue { get; }
}
