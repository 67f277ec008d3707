namespace UpsGen2Lib.Interfaces
{
    /// <summary>
    /// Receives a protocol's call when the header of a frame is read.
    /// </summary>
    public interface ICallbackFunction
    {
        /// <param name="sender">The protocol that read the header</param>
        void callbackFunction(object sender);
    }
}
