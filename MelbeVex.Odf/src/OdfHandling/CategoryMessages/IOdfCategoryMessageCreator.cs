/*
 * Computes a category message from message parameters and returns nothing.
 */
namespace MelbeVex.Odf.OdfHandling.CategoryMessages
{
	public interface IOdfCategoryMessageCreator
	{
		void Compute(OdfMessageParameter odfMessageParameter);
	}
}
