/*
 * Kinds of undo event, stored in each Undo_data entry's Event property.
 */
namespace MarkupToPDF.Common
{
	public enum Event_Type
	{
		Create,
		Select,
		Option,
		Thumb,
		Delete
	}
}
