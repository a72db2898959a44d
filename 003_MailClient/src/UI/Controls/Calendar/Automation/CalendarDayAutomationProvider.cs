using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using MailClient.Collections;
using MailClient.Common.UI.Automation;
using MailClient.Storage.Application.Event;

namespace MailClient.UI.Controls.Calendar.Automation;

/// <summary>
/// One day of the calendar view as a UI Automation fragment; its children are the events shown on
/// that day, sorted by start.
/// </summary>
internal class CalendarDayAutomationProvider : IRawElementProviderFragment, IScrollItemProvider
{
	private const int ListItemControlType = 50007;
	private const int ControlTypeProperty = 30003;
	private const int NameProperty = 30005;
	private const int HelpTextProperty = 30013;
	private const int IsKeyboardFocusableProperty = 30009;
	private const int IsEnabledProperty = 30010;
	private const int IsOffscreenProperty = 30022;
	private const int ScrollItemPattern = 10017;

	private readonly CalendarViewAutomationProvider root;
	private readonly int id;
	private readonly WeakDictionary<EventItem, EventAutomationProvider> cachedEvents = new WeakDictionary<EventItem, EventAutomationProvider>();
	private int eventIdCounter;

	public CalendarDayAutomationProvider(CalendarViewAutomationProvider root, DateTime date, int id)
	{
		this.root = root;
		Date = date.Date;
		this.id = id;
	}

	/// <summary>
	/// The day.
	/// </summary>
	public DateTime Date { get; }

	public UiaRect BoundingRectangle => ToScreen(root.GetDayRectangle(Date));

	public IRawElementProviderFragmentRoot FragmentRoot => root;

	public ProviderOptions ProviderOptions => ProviderOptions.ServerSideProvider | ProviderOptions.UseComThreading;

	public IRawElementProviderSimple? HostRawElementProvider => null;

	public IRawElementProviderSimple[]? GetEmbeddedFragmentRoots() => null;

	/// <summary>
	/// 3 (append to the parent's id) and the day's number in its root.
	/// </summary>
	public int[] GetRuntimeId() => new[] { 3, id };

	[return: MarshalAs(UnmanagedType.IUnknown)]
	public object? GetPatternProvider(int patternId) => patternId == ScrollItemPattern ? this : null;

	public object? GetPropertyValue(int propertyId)
	{
		switch (propertyId)
		{
			case ControlTypeProperty:
				return ListItemControlType;
			case NameProperty:
				return Date.ToString("D", CultureInfo.CurrentCulture);
			case IsKeyboardFocusableProperty:
			case IsEnabledProperty:
				return true;
			case IsOffscreenProperty:
				return !root.Owner.Visible || root.GetDayRectangle(Date).IsEmpty;
			default:
				return null;
		}
	}

	public IRawElementProviderFragment? Navigate(NavigateDirection direction)
	{
		switch (direction)
		{
			case NavigateDirection.Parent:
				return root;
			case NavigateDirection.NextSibling:
				return root.GetProviderForDay(Date.AddDays(1));
			case NavigateDirection.PreviousSibling:
				return Date > DateTime.MinValue.Date ? root.GetProviderForDay(Date.AddDays(-1)) : null;
			case NavigateDirection.FirstChild:
				EventItem? first = root.GetEventItemsInDaySorted(Date).FirstOrDefault();
				return first != null ? getProviderForEventItem(first) : null;
			case NavigateDirection.LastChild:
				EventItem? last = root.GetEventItemsInDaySorted(Date).LastOrDefault();
				return last != null ? getProviderForEventItem(last) : null;
			default:
				return null;
		}
	}

	public void SetFocus()
	{
		root.Owner.SelectedDate = Date;
		root.Owner.Focus();
	}

	public void ScrollIntoView()
	{
		root.Owner.SelectedDate = Date;
	}

	/// <summary>
	/// The fragment of an event shown on this day (one per event while it lives).
	/// </summary>
	public EventAutomationProvider getProviderForEventItem(EventItem eventItem)
	{
		if (cachedEvents.TryGetValue(eventItem, out EventAutomationProvider provider))
			return provider;
		eventIdCounter++;
		provider = new EventAutomationProvider(this, eventItem, eventIdCounter);
		cachedEvents[eventItem] = provider;
		return provider;
	}

	private UiaRect ToScreen(Rectangle clientRectangle) =>
		root.Owner.IsHandleCreated && !root.Owner.IsDisposed && !clientRectangle.IsEmpty
			? root.Owner.RectangleToScreen(clientRectangle).ToUiaRect()
			: Rectangle.Empty.ToUiaRect();

	/// <summary>
	/// An event on a day: its name is the summary and its help text the other fields.
	/// </summary>
	internal class EventAutomationProvider : IRawElementProviderFragment, IScrollItemProvider, IInvokeProvider
	{
		private const int DataItemControlType = 50029;
		private const int InvokePattern = 10000;

		private readonly CalendarDayAutomationProvider day;
		private readonly EventItem eventItem;
		private readonly int id;

		public EventAutomationProvider(CalendarDayAutomationProvider day, EventItem eventItem, int id)
		{
			this.day = day;
			this.eventItem = eventItem;
			this.id = id;
		}

		public UiaRect BoundingRectangle => day.ToScreen(day.root.GetEventItemRectangle(eventItem, day.Date));

		public IRawElementProviderFragmentRoot FragmentRoot => day.root;

		public ProviderOptions ProviderOptions => ProviderOptions.ServerSideProvider | ProviderOptions.UseComThreading;

		public IRawElementProviderSimple? HostRawElementProvider => null;

		public IRawElementProviderSimple[]? GetEmbeddedFragmentRoots() => null;

		public int[] GetRuntimeId() => new[] { 3, day.id, id };

		[return: MarshalAs(UnmanagedType.IUnknown)]
		public object? GetPatternProvider(int patternId) => patternId == ScrollItemPattern || patternId == InvokePattern ? this : null;

		public object? GetPropertyValue(int propertyId)
		{
			switch (propertyId)
			{
				case ControlTypeProperty:
					return DataItemControlType;
				case NameProperty:
					return GetProperty(EventItemPropertyType.Summary);
				case HelpTextProperty:
					return GetDescription();
				case IsKeyboardFocusableProperty:
				case IsEnabledProperty:
					return true;
				case IsOffscreenProperty:
					return !day.root.Owner.Visible || day.root.GetEventItemRectangle(eventItem, day.Date).IsEmpty;
				default:
					return null;
			}
		}

		public IRawElementProviderFragment? Navigate(NavigateDirection direction)
		{
			if (direction == NavigateDirection.Parent)
				return day;
			if (direction != NavigateDirection.NextSibling && direction != NavigateDirection.PreviousSibling)
				return null;
			List<EventItem> events = day.root.GetEventItemsInDaySorted(day.Date).ToList();
			int index = events.IndexOf(eventItem) + (direction == NavigateDirection.NextSibling ? 1 : -1);
			return index >= 0 && index < events.Count ? day.getProviderForEventItem(events[index]) : null;
		}

		public void SetFocus() => ScrollIntoView();

		public void ScrollIntoView() => day.root.ScrollOnEvent(eventItem);

		public void Invoke() => UIUtils.OpenMultipleItems(day.root.Owner.ParentForm, new List<EventItem> { eventItem });

		/// <summary>
		/// The text of one field of the event.
		/// </summary>
		private string GetProperty(EventItemPropertyType property)
		{
			switch (property)
			{
				case EventItemPropertyType.Summary:
					return eventItem.Summary;
				case EventItemPropertyType.DateTimeStart:
					return eventItem.StartLocal.ToString("g", CultureInfo.CurrentCulture);
				case EventItemPropertyType.DateTimeEnd:
					return eventItem.EndLocal.ToString("g", CultureInfo.CurrentCulture);
				case EventItemPropertyType.Location:
					return eventItem.Location;
				case EventItemPropertyType.Description:
					return eventItem.Description;
				case EventItemPropertyType.Recurrence:
					return eventItem.Recurrence?.ToString() ?? string.Empty;
				case EventItemPropertyType.Reminder:
					return eventItem.HasReminder ? eventItem.ReminderAdvance.ToString() : string.Empty;
				case EventItemPropertyType.HasAtleastOneAttachment:
					return eventItem.HasAttachments ? bool.TrueString : string.Empty;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// The fields of the event other than its summary, one a line.
		/// </summary>
		private string GetDescription()
		{
			var text = new StringBuilder();
			foreach (EventItemPropertyType property in Enum.GetValues(typeof(EventItemPropertyType)))
			{
				if (property == EventItemPropertyType.Summary)
					continue;
				string value = GetProperty(property);
				if (!string.IsNullOrEmpty(value))
					text.Append(property).Append(": ").AppendLine(value);
			}
			return text.ToString();
		}
	}
}
