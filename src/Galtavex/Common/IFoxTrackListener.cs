/*
 * Declares one parameterless callback, LoadTrackComplete, for implementers to provide.
 */
namespace Galtavex.Common
{
    public interface IFoxTrackListener
    {
        void LoadTrackComplete();
    }
}
