/*
 * An action that can be carried out with Do and reversed with Undo.
 */
namespace Dratavex.Utils
{
	public interface ICommand
	{
		void Do();
		void Undo();
	}
}
