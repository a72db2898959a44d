/*
 * Packages a set of schedule items (events and tasks) as a drag-and-drop or clipboard data object,
 * and pastes such objects into a calendar or task folder. The private constructor stores several
 * formats: one virtual .ics file per item, the raw item list under "ScheduleItems", an ItemType
 * flag set under "ItemTypes", and plain text of the summaries. The static readers look for those
 * formats again, and GetScheduleObjects skips items flagged DeletedFromShared. PasteFromDataObject
 * sorts the items into nonrecurring ones and recurring series, asks how to paste recurrences and
 * whether to time shift, then copies, adds, removes or moves items inside a long operation.
 * Dropped or promised files go to Import instead, and PasteFromClipboard clears the clipboard
 * after a move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MailClient;
using MailClient.Common.UI;
using MailClient.Import;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Task;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Streams;
using MailClient.UI.Forms;
using MailClient.VObject;
using MailClient.UI.Commands;
using MailClient.UI.Commands;
using MailClient.UI.Schedule;
using Program = MailClient.Program;
using MailClient.Storage.Schedule;
using IScheduleRepositoryItem = MailClient.Storage.Schedule.Data.IScheduleRepositoryItem;
using MailClient.Accounts;
using MailClient.Common;

namespace MailClient.UI.DataObjects
{
	/// <summary>
	/// Represents the data object that wraps schedule object dragged from or copied to clipboard.
	/// </summary>
	public class ScheduleDataObject : BaseDataObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ScheduleDataObject"/> class.
		/// </summary>
		/// <param name="items">The dragged schedule objects.</param>
		private ScheduleDataObject(IEnumerable<IScheduleObject> items) : base()
		{
			// One descriptor per item, so each schedule object appears to the drop target as a
			// separate virtual .ics file.
			List<FileDescriptor> fileDescriptors = new List<FileDescriptor>();
			// Collects flags for the kinds present; an item that is neither IEvent nor ITask adds
			// no flag, so a list holding only such items leaves None.
			ItemType types = ItemType.None;

			foreach (IScheduleObject item in items)
			{
				if (item is IEvent)
				{
					types |= ItemType.Event;
				}
				else if (item is ITask)
				{
					types |= ItemType.Task;
				}

				// Captured by the GetStream lambda below, so the calendar text is composed only
				// when a consumer reads the stream and not when the data object is built.
				IScheduleObject itemCopy = item;
				// The file name is Summary plus ".ics". Timestamps equal to DateTime.MinValue
				// count as unset and stay null instead of being converted to UTC.
				FileDescriptor fileDescriptor = new FileDescriptor
				{
					Name = item.Summary + ".ics",
					CreateTimeUtc = item.Created == DateTime.MinValue ? null : new DateTime?(item.Created.ToUniversalTime()),
					ChangeTimeUtc = item.LastModified == DateTime.MinValue ? null : new DateTime?(item.LastModified.ToUniversalTime()),
					GetStream = () =>
					{
						// Each request for the stream serializes the item to iCalendar again and
						// wraps its UTF-8 bytes in a fresh stream.
						MailClient.VObject.Calendar vCal = itemCopy.GetCalendar();
						return new ScatteredMemoryStream(Encoding.UTF8.GetBytes(vCal.Compose()));
					}
				};
				fileDescriptors.Add(fileDescriptor);
			}

			IFileDescriptor[] fileDescriptorsArray = fileDescriptors.ToArray();
			SetData(fileDescriptorsArray);
			// A List<IScheduleObject> is stored because GetScheduleObjects and PasteFromDataObject
			// read this format back with an exact `is List<IScheduleObject>` test. ItemTypes lets
			// GetCompatibleItemTypes answer without reading the items.
			SetData("ScheduleItems", new List<IScheduleObject>(items));
			SetData("ItemTypes", types);

			// Plain-text fallback for targets that take only text: one summary per line, in the
			// order of items.
			StringBuilder text = new StringBuilder();
			foreach (IScheduleObject scheduleItem in items)
			{
				text.AppendLine(scheduleItem.Summary);
			}

			SetText(text.ToString());
			// The day image is used whenever at least one event is present; only selections
			// without events show the task image.
			SetDragAndDropImage((types & ItemType.Event) == ItemType.Event ? Resources_MultiResImages.Day_32 : Resources_MultiResImages.Task_32);
		}

		/// <summary>
		/// Creates <see cref="ScheduleDataObject"/> from specified <paramref name="items"/>.
		/// </summary>
		/// <param name="items">The objects to convert.</param>
		public static ScheduleDataObject Create<TItem>(IEnumerable<TItem> items) where TItem : IScheduleObject
		{
			// Collects the typed sequence into a list of the interface type the constructor takes.
			// Because the sequence is materialized here, the constructor's three passes over items
			// all see the same objects.
			List<IScheduleObject> schedObjs = new List<IScheduleObject>();
			foreach (TItem item in items)
			{
				schedObjs.Add(item);
			}

			return new ScheduleDataObject(schedObjs);
		}

		/// <summary>
		/// Determines whether specified data object is of schedule type.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		public static bool IsScheduleDataObject(IDataObject dataObject)
		{
			// By default, dropped or promised files also count as schedule data.
			return IsScheduleDataObject(dataObject, true);
		}

		/// <summary>
		/// Determines whether specified data object is of schedule type.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		/// <param name="includeFile">Include item type file (*.ics) as schedule-compatible data object.</param>
		public static bool IsScheduleDataObject(IDataObject dataObject, bool includeFile)
		{
			// The internal format is checked first. Files are accepted only when includeFile is
			// true, and then any file drop qualifies whatever its extension; Import later keeps
			// only ICS files.
			if (dataObject.GetDataPresent("ScheduleItems"))
			{
				return true;
			}

			if (includeFile)
			{
				if (dataObject.GetDataPresent(DataFormats.FileDrop) || FileDataObject.IsFilePromise(dataObject))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets types of items (folders) in which this schedule data object can be dropped.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		public static ItemType GetCompatibleItemTypes(IDataObject dataObject)
		{
			if (IsScheduleDataObject(dataObject))
			{
				// The constructor always sets ItemTypes. When it is missing, as with a file drop,
				// both kinds are assumed.
				if (dataObject.GetDataPresent("ItemTypes"))
				{
					return (ItemType)dataObject.GetData("ItemTypes").EnsureNotNull();
				}

				return ItemType.Task | ItemType.Event;
			}

			return ItemType.None;
		}

		/// <summary>
		/// Gets schedule objects from specified schedule data object.
		/// </summary>
		/// <param name="dataObject">The schedule data object.</param>
		/// <returns>The list of schedule objects.</returns>
		public static IEnumerable<IScheduleObject> GetScheduleObjects(IDataObject dataObject)
		{
			// Yields nothing when ScheduleItems is absent or of another type. Results are produced
			// lazily while the caller enumerates. Objects that are neither TaskItem nor EventItem
			// pass through without a flag check.
			if (dataObject.GetData("ScheduleItems") is List<IScheduleObject> objects)
			{
				foreach (IScheduleObject obj in objects)
				{
					if (obj is TaskItem taskItem)
					{
						if ((taskItem.Flags & ScheduleObjectFlags.DeletedFromShared) == 0)
						{
							yield return taskItem;
						}
					}
					else if (obj is EventItem eventItem)
					{
						if ((eventItem.Flags & ScheduleObjectFlags.DeletedFromShared) == 0)
						{
							yield return eventItem;
						}
					}
					else
					{
						yield return obj;
					}
				}
			}
		}

		/// <summary>
		/// Inserts items from clipboard into the specified folder.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		/// <param name="folder">The folder to drag the objects to.</param>
		/// <returns>What drag&amp;drop operation, if any, it may be supported.</returns>
		public static DragDropEffects PasteFromDataObject(IDataObject dataObject, Folder folder)
		{
			// DateTime.MinValue as baseDate means no time shift.
			return PasteFromDataObject(dataObject, folder, DateTime.MinValue, false);
		}

		/// <summary>
		/// Inserts items from clipboard into the specified folder.
		/// </summary>
		/// <param name="dataObject">The data object.</param>
		/// <param name="folder">The folder to drag the objects to.</param>
		/// <param name="baseDate">The base date for time shifting the schedule objects, or DateTime.MinValue, if time shift should not be used.</param>
		/// <param name="dateOnly">If time is copied or not.</param>
		/// <returns>What drag&amp;drop operation, if any, it may be supported.</returns>
		public static DragDropEffects PasteFromDataObject(IDataObject dataObject, Folder folder, DateTime baseDate, bool dateOnly)
		{
			// Declines folders that hold neither events nor tasks, and any folder that is not
			// physical.
			if (!(((ItemType)folder.Type & ItemType.Event) == ItemType.Event || ((ItemType)folder.Type & ItemType.Task) == ItemType.Task) || !folder.IsPhysical)
			{
				return DragDropEffects.None;
			}

			// Only the internal format is handled in this block; otherwise control falls through
			// to the file-drop handling below.
			if (dataObject.GetData("ScheduleItems") is List<IScheduleObject> scheduleObjects)
			{
				Cursor.Current = Cursors.WaitCursor;

				// "Preferred DropEffect" is the shell clipboard format that holds a 32-bit effect
				// value, with Move used for cut operations. The first Int32 of the stream is read
				// as the effect. When the format is absent, Copy is assumed.
				object preferedEffect = dataObject.GetData("Preferred DropEffect");
				DragDropEffects effect = DragDropEffects.Copy;
				if (preferedEffect != null)
				{
					BinaryReader reader = new BinaryReader((MemoryStream)preferedEffect);
					effect = (DragDropEffects)(reader.ReadInt32());
				}

				// Any other value, such as Link or a combination of flags, declines the paste.
				if (effect != DragDropEffects.Copy && effect != DragDropEffects.Move)
				{
					return DragDropEffects.None;
				}

				// Declared outside the operation lambda because the move commands run below, after
				// InitOperation returns.
				List<EventItem> moveEvents;

				List<TaskItem> moveTasks;

				try
				{
					string title = effect == DragDropEffects.Move ? Resources.UI.Schedule_base.MovingClipboard : Resources.UI.Schedule_base.CopyingClipboard;
					// Both lists start empty, so if the lambda returns early on a cancelled dialog
					// the Count checks after the operation find nothing to move.
					moveEvents = new List<EventItem>();
					moveTasks = new List<TaskItem>();

					Program.LongOperationService.InitOperation(title, (cancellationToken) =>
					{

						// nonrecurringItems holds standalone items. recurringItems maps each
						// master to the occurrences selected from it; an empty list means the
						// master itself was selected with none of its occurrences.
						List<IScheduleObject> nonrecurringItems = new List<IScheduleObject>();
						Dictionary<IScheduleObject, List<IScheduleObject>> recurringItems = new Dictionary<IScheduleObject, List<IScheduleObject>>();
						List<EventItem> copyEvents = new List<EventItem>();
						List<EventItem> eventsToMove = new List<EventItem>();
						List<EventItem> moveEventMovedExceptions = new List<EventItem>();
						List<TaskItem> copyTasks = new List<TaskItem>();
						List<TaskItem> tasksToMove = new List<TaskItem>();
						List<TaskItem> moveTaskMovedExceptions = new List<TaskItem>();

						bool hasTasks = false;
						bool hasEvents = false;
						bool hasRecurringItems = false;

						DialogResult pasteRecurrencesAsNew = DialogResult.None;
						DialogResult pasteTimeShift = DialogResult.None;

						foreach (var item in scheduleObjects)
						{
							// Skips items deleted from a shared folder and items the target folder
							// cannot hold, such as a TaskItem dropped on an event-only folder.
							// Only the concrete TaskItem and EventItem types are filtered this
							// way.
							if (item is TaskItem ti && ((ti.Flags & ScheduleObjectFlags.DeletedFromShared) != 0 || ((ItemType)folder.Type & ItemType.Task) == ItemType.None))
							{
								continue;
							}
							if (item is EventItem ei && ((ei.Flags & ScheduleObjectFlags.DeletedFromShared) != 0 || ((ItemType)folder.Type & ItemType.Event) == ItemType.None))
							{
								continue;
							}

							if (item is ITask)
							{
								hasTasks = true;
							}
							else if (item is IEvent)
							{
								hasEvents = true;
							}

							// Occurrences are grouped under their ParentItem. The Master case adds
							// an empty entry only when the key is absent, so the grouping does not
							// depend on order. For example, if occurrence A of master M comes
							// first, M maps to [A], and M arriving later keeps [A].
							switch (item.Type)
							{
								case RecurringItemType.RegularlyOccurring:
								case RecurringItemType.IrregularlyOccurring:
									hasRecurringItems = true;
									IScheduleObject parent = item.ParentItem as IScheduleObject;

									if (recurringItems.ContainsKey(parent))
									{
										recurringItems[parent].Add(item);
									}
									else
									{
										recurringItems.Add(parent, new List<IScheduleObject>(new IScheduleObject[] { item }));
									}
									break;

								case RecurringItemType.Master:
									if (!recurringItems.ContainsKey(item))
									{
										recurringItems.Add(item, new List<IScheduleObject>());
									}
									break;

								case RecurringItemType.NonRecurring:
									nonrecurringItems.Add(item);
									break;

								default:
									// Any other recurrence type aborts the whole operation with an
									// exception.
									throw new NotImplementedException("Unexpected schedule object type in clipboard.");
							}
						}

						if (hasRecurringItems)
						{
							// The dialog is shown through SafeInvoke on Marshalling.InvokeForm.
							// Event wording is used whenever at least one event is present, task
							// wording otherwise.
							Common.UI.Marshalling.SafeInvoke(Common.UI.Marshalling.InvokeForm, new Action(() =>
							{
								if (!hasEvents)
								{
									pasteRecurrencesAsNew = CommonOperations.ShowPasteRecurringObjectDialog<TaskItem>();
								}
								else
								{

									pasteRecurrencesAsNew = CommonOperations.ShowPasteRecurringObjectDialog<EventItem>();
								}
							}));

							// Cancel ends the paste before anything has been copied, added or
							// removed.
							if (pasteRecurrencesAsNew == DialogResult.Cancel)
							{
								return;
							}
						}
						else
						{
							// With no recurring items this acts as "keep as series". Because
							// recurringItems is empty, that choice changes nothing in the branches
							// below.
							pasteRecurrencesAsNew = DialogResult.No;
						}

						// The time-shift question is asked only when series are kept whole and a
						// target date was given. Answering No clears baseDate, which turns off the
						// shift for every item, nonrecurring ones included.
						if (pasteRecurrencesAsNew == DialogResult.No && baseDate != DateTime.MinValue && recurringItems.Count > 0)
						{

							Common.UI.Marshalling.SafeInvoke(Common.UI.Marshalling.InvokeForm, new Action(() =>
							{
								if (!hasEvents)
								{
									pasteTimeShift = CommonOperations.ShowTimeShiftRecurringObjectDialog<TaskItem>();
								}
								else
								{

									pasteTimeShift = CommonOperations.ShowTimeShiftRecurringObjectDialog<EventItem>();
								}
							}));

							switch (pasteTimeShift)
							{
								case DialogResult.Cancel:
									return;
								case DialogResult.No:
									baseDate = DateTime.MinValue;
									break;
								default:
									break;
							}
						}

						// Copy with a shift: every item becomes a new object through CreateCopy or
						// CreateNonrecurring, so shifting it later leaves the originals untouched.
						// Plain IEvent and ITask implementations are first wrapped in EventItem or
						// TaskItem.
						if (baseDate != DateTime.MinValue && effect != DragDropEffects.Move)
						{
							foreach (IScheduleObject item in nonrecurringItems)
							{
								if (item is EventItem e)
								{
									copyEvents.Add(CommonOperations.CreateCopy(e, folder));
									continue;
								}

								if (item is TaskItem t)
								{
									copyTasks.Add(CommonOperations.CreateCopy(t, folder));
									continue;
								}

								if (item is IEvent ie)
								{
									copyEvents.Add(CommonOperations.CreateCopy(new EventItem(ie, false), folder));
									continue;
								}

								if (item is ITask it)
								{
									copyTasks.Add(CommonOperations.CreateCopy(new TaskItem(it), folder));
									continue;
								}
							}

							// With Yes, each selected occurrence, or a master with no selected
							// occurrences, becomes a standalone nonrecurring copy. With No, each
							// master's whole series is copied. Any other result adds nothing here.
							switch (pasteRecurrencesAsNew)
							{
								case DialogResult.Yes:
									foreach (KeyValuePair<IScheduleObject, List<IScheduleObject>> kvp in recurringItems)
									{
										if (kvp.Value.Count > 0)
										{
											foreach (IScheduleObject o in kvp.Value)
											{
												if (o is EventItem e)
												{
													copyEvents.Add(CommonOperations.CreateNonrecurring(e, folder));
													continue;
												}

												if (o is TaskItem t)
												{
													copyTasks.Add(CommonOperations.CreateNonrecurring(t, folder));
													continue;
												}
											}
										}
										else
										{
											if (kvp.Key is EventItem e)
											{
												copyEvents.Add(CommonOperations.CreateNonrecurring(e, folder));
												continue;
											}

											if (kvp.Key is TaskItem t)
											{
												copyTasks.Add(CommonOperations.CreateNonrecurring(t, folder));
												continue;
											}
										}
									}
									break;

								case DialogResult.No:
									foreach (IScheduleObject o in recurringItems.Keys)
									{
										if (o is EventItem e)
										{
											copyEvents.Add(CommonOperations.CreateCopy(e, folder));
											continue;
										}

										if (o is TaskItem t)
										{
											copyTasks.Add(CommonOperations.CreateCopy(t, folder));
											continue;
										}

										if (o is IEvent ie)
										{
											copyEvents.Add(CommonOperations.CreateCopy(new EventItem(ie, false), folder));
											continue;
										}

										if (o is ITask it)
										{
											copyTasks.Add(CommonOperations.CreateCopy(new TaskItem(it), folder));
											continue;
										}
									}
									break;

								default:
									break;
							}
						}
						else
						{
							// Move, or copy without a shift: the original objects are collected so
							// they can later be handed to the move command or to CopyRange.
							foreach (IScheduleObject item in nonrecurringItems)
							{
								if (item is EventItem e)
								{
									eventsToMove.Add(e);
									continue;
								}

								if (item is TaskItem t)
								{
									tasksToMove.Add(t);
									continue;
								}

								if (item is IEvent ie)
								{
									eventsToMove.Add(new EventItem(ie, false));
									continue;
								}

								if (item is ITask it)
								{
									tasksToMove.Add(new TaskItem(it));
									continue;
								}
							}

							switch (pasteRecurrencesAsNew)
							{
								// With Yes, selected occurrences always become new nonrecurring
								// copies in the target. For a move, the original occurrences are
								// also listed for removal from their source folders, so
								// occurrences move by copy-then-remove and not through the move
								// command.
								case DialogResult.Yes:
									foreach (KeyValuePair<IScheduleObject, List<IScheduleObject>> kvp in recurringItems)
									{
										if (kvp.Value.Count > 0)
										{
											foreach (IScheduleObject o in kvp.Value)
											{
												if (effect == DragDropEffects.Move)
												{
													if (o is EventItem e)
													{
														moveEventMovedExceptions.Add(e);
													}
													else if (o is TaskItem t)
													{
														moveTaskMovedExceptions.Add(t);
													}
												}

												if (o is EventItem e1)
												{
													copyEvents.Add(CommonOperations.CreateNonrecurring(e1, folder));
													continue;
												}

												if (o is TaskItem t1)
												{
													copyTasks.Add(CommonOperations.CreateNonrecurring(t1, folder));
													continue;
												}
											}
										}
										else
										{
											// A master with no selected occurrences is moved or
											// copied as a whole series.
											if (kvp.Key is EventItem e)
											{
												eventsToMove.Add(e);
												continue;
											}

											if (kvp.Key is TaskItem t)
											{
												tasksToMove.Add(t);
												continue;
											}

											if (kvp.Key is IEvent ie)
											{
												eventsToMove.Add(new EventItem(ie, false));
												continue;
											}

											if (kvp.Key is ITask it)
											{
												tasksToMove.Add(new TaskItem(it));
												continue;
											}
										}
									}
									break;

								// With No, only the masters are collected, and any selected
								// occurrences travel with their series.
								case DialogResult.No:
									foreach (IScheduleObject o in recurringItems.Keys)
									{
										if (o is EventItem e)
										{
											eventsToMove.Add(e);
											continue;
										}

										if (o is TaskItem t)
										{
											tasksToMove.Add(t);
											continue;
										}

										if (o is IEvent ie)
										{
											eventsToMove.Add(new EventItem(ie, false));
											continue;
										}

										if (o is ITask it)
										{
											tasksToMove.Add(new TaskItem(it));
											continue;
										}
									}
									break;

								default:
									break;
							}
						}

						// The shift is anchored at the earliest start among nonrecurring items,
						// selected occurrences, and the RecurrenceStart of masters with no
						// selected occurrences. Everything moves by the same offset, so relative
						// spacing is kept.
						if (baseDate != DateTime.MinValue)
						{
							DateTime earliest = DateTime.MaxValue;

							foreach (IScheduleObject item in nonrecurringItems)
							{
								if (earliest > item.StartLocal)
								{
									earliest = item.StartLocal;
								}
							}

							foreach (KeyValuePair<IScheduleObject, List<IScheduleObject>> kvp in recurringItems)
							{
								if (kvp.Value.Count > 0)
								{
									foreach (IScheduleObject o in kvp.Value)
									{
										if (earliest > o.StartLocal)
										{
											earliest = o.StartLocal;
										}
									}
								}
								else
								{
									if (earliest > kvp.Key.Recurrence.RecurrenceStart)
									{
										earliest = kvp.Key.Recurrence.RecurrenceStart;
									}
								}
							}

							// Example: earliest Monday 09:00, baseDate Wednesday 14:00. Without
							// dateOnly the offset is 2 days 5 hours, so the earliest item starts
							// Wednesday 14:00. With dateOnly it is 2 days, so the item lands on
							// Wednesday 09:00.
							TimeSpan timeOffset;
							if (dateOnly)
							{
								timeOffset = baseDate.Date - earliest.Date;
							}
							else
							{
								timeOffset = baseDate - earliest;
							}

							// Originals that will be moved or copied are shifted in place before
							// any repository call.
							foreach (EventItem ei in eventsToMove)
							{
								CommonOperations.TimeShiftScheduleObject(ei, timeOffset);
							}

							foreach (EventItem ei in copyEvents)
							{
								// Shifted event copies are marked TimeShifted and lose
								// RecurringOriginReseted; task copies below only lose
								// RecurringOriginReseted.
								CommonOperations.TimeShiftScheduleObject(ei, timeOffset); ei.Flags |= ScheduleObjectFlags.TimeShifted; ei.Flags &= ~ScheduleObjectFlags.RecurringOriginReseted;
							}

							foreach (TaskItem ti in tasksToMove)
							{
								CommonOperations.TimeShiftScheduleObject(ti, timeOffset);
							}

							foreach (TaskItem ti in copyTasks)
							{
								CommonOperations.TimeShiftScheduleObject(ti, timeOffset); ti.Flags &= ~ScheduleObjectFlags.RecurringOriginReseted;
							}
						}

						// Events are written only when the folder holds events and at least one
						// event passed the filters.
						if (((ItemType)folder.Type & ItemType.Event) != ItemType.None && hasEvents)
						{
							if (eventsToMove.Count > 0)
							{
								// For a move the list is handed out for the move command after the
								// operation. For a copy, items are grouped by source folder
								// because CopyRange is called on each source folder's own
								// collection.
								if (effect == DragDropEffects.Move)
								{
									moveEvents = eventsToMove;
								}
								else if (effect == DragDropEffects.Copy)
								{
									eventsToMove.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.EventItems.CopyRange(g, folder, cancellationToken, null));
								}
							}

							if (copyEvents.Count > 0)
							{
								// New copies, whether shifted or made nonrecurring, are added
								// straight to the target folder.
								folder.EventItems.AddRange(copyEvents, cancellationToken);
							}

							// The original occurrences are removed only after their nonrecurring
							// copies were added above.
							if (moveEventMovedExceptions.Count > 0)
							{
								moveEventMovedExceptions.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.EventItems.RemoveRange(g, cancellationToken));
							}
						}

						if (((ItemType)folder.Type & ItemType.Task) != ItemType.None && hasTasks)
						{
							if (tasksToMove.Count > 0)
							{
								if (effect == DragDropEffects.Move)
								{
									moveTasks = tasksToMove;
								}
								else if (effect == DragDropEffects.Copy)
								{
									// Same grouping by source folder as for events: each source's
									// TaskItems copies its own items into the target folder.
									tasksToMove.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.TaskItems.CopyRange(g, folder, cancellationToken, null));
								}
							}

							if (copyTasks.Count > 0)
							{
								folder.TaskItems.AddRange(copyTasks, cancellationToken);
							}

							if (moveTaskMovedExceptions.Count > 0)
							{
								// Removes the original task occurrences after their copies were
								// added, the same order as for events.
								moveTaskMovedExceptions.GroupBy(i => i.Folder).ToList().ForEach(g => g.Key.TaskItems.RemoveRange(g, cancellationToken));
							}
						}
					});

					// The move commands run after the long operation. They are created with undo
					// support and given the same services used elsewhere through Program.
					if (effect == DragDropEffects.Move)
					{
						if (moveEvents.Count > 0)
						{
							BaseMoveToFolderCommandFactory.Create(moveEvents, folder, null, Program.AccountManager, Program.Settings, Program.LongOperationService).SetUndoIfPossibleAndExecute();
						}

						if (moveTasks.Count > 0)
						{
							BaseMoveToFolderCommandFactory.Create(moveTasks, folder, null, Program.AccountManager, Program.Settings, Program.LongOperationService).SetUndoIfPossibleAndExecute();
						}
					}
				}
				catch (TargetInvocationException exc)
				{
					// Only an OperationException wrapped in the TargetInvocationException is
					// shown, as a warning; the method then resets the cursor and returns the
					// effect. Any other inner exception is rethrown.
					if (exc.InnerException is OperationException oe)
					{
						MailClient.Common.UI.MessageBox.Show(oe.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						throw;
					}
				}

				Cursor.Current = Cursors.Default;

				// Returns the effect read from Preferred DropEffect; PasteFromClipboard clears the
				// clipboard when this is Move.
				return effect;
			}

			if (dataObject.GetDataPresent(DataFormats.FileDrop))
			{
				// Every dropped path goes to Import, which keeps only ICS files; Copy is returned
				// even when none match.
				if (dataObject.GetData(DataFormats.FileDrop) is string[] files)
				{
					Import(folder, files);
					return DragDropEffects.Copy;
				}
			}
			else if (FileDataObject.IsFilePromise(dataObject))
			{
				// Promised files arrive one at a time, and each is imported on its own, with its
				// own job and progress dialog.
				FileDataObject.ReceivePromisedFiles(dataObject, delegate (string file)
				{
					Import(folder, new[] { file });
				});
				return DragDropEffects.Copy;
			}

			return DragDropEffects.None;
		}

		/// <summary>
		/// Imports specified existing ICS files to specified folder.
		/// </summary>
		/// <param name="folder">The folder to import to.</param>
		/// <param name="fileNames">The ICS files to import.</param>
		public static void Import(Folder folder, string[] fileNames)
		{
			// Only files that UIUtils classifies as ICS are kept. When none are left, nothing is
			// shown or imported.
			List<string> icsItems = new List<string>();
			foreach (string fileName in fileNames)
			{
				if (UIUtils.GetItemType(fileName) == UIUtils.FileItemType.Ics)
				{
					icsItems.Add(fileName);
				}
			}

			if (icsItems.Any())
			{
				// The import runs through the modal progress form, which is disposed once the
				// dialog closes.
				IcsImport import = new IcsImport(icsItems);
				ImporterJob job = new ImporterJob(MailClient.Resources.UI_base.Import, import, new DesktopUIImportTarget(new ImportTargetFolder(folder)));
				using (formProgress form = new formProgress(job.Name, job.ImportDataWorker, true))
				{
					form.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Inserts items from clipboard into the specified folder.
		/// </summary>
		public static void PasteFromClipboard(Folder folder)
		{
			// Pastes without a time shift, the same default as PasteFromDataObject.
			PasteFromClipboard(folder, DateTime.MinValue, false);
		}

		/// <summary>
		/// Inserts items from clipboard into the specified folder.
		/// </summary>
		public static void PasteFromClipboard(Folder folder, DateTime baseDate, bool dateOnly)
		{
			IDataObject clipboardDataObject = GetClipboardDataObject();

			// The clipboard is cleared only after a Move, so the cut items cannot be pasted a
			// second time. An ExternalException from Clear is swallowed, leaving the clipboard as
			// it was.
			if (!(clipboardDataObject is null) && PasteFromDataObject(clipboardDataObject, folder, baseDate, dateOnly) == DragDropEffects.Move)
			{
				try
				{
					Clipboard.Clear();
				}
				catch (System.Runtime.InteropServices.ExternalException) { }
			}
		}
	}
}
