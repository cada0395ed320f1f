/*
 * Declares the handler signature for events that carry a ChangeTypeEventArgs payload.
 */
namespace Excel4Cytetia
{
	public delegate void ChangeTypeEventHandler(object sender, ChangeTypeEventArgs eventArgs);
}
