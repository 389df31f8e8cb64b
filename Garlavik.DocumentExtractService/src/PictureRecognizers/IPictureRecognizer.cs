/*
 * Declares one operation that maps a picture to a picture category.
 */
namespace Garlavik.DocumentExtractService.PictureRecognizers
{
    public interface IPictureRecognizer
    {
        Contract.PictureCategory Recongize(Contract.Picture picture);
    }
}
