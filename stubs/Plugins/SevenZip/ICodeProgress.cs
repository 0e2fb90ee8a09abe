// Stands in for the LZMA SDK's progress callback type (SevenZip.ICodeProgress), which the game only
// passes as null.
namespace SevenZip
{
    public interface ICodeProgress
    {
    }
}
