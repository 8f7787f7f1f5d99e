namespace ODataClient
{
    public partial class SingleSignOn
    {
        /// <summary>
        /// Frees the login block. The context pointer is only borrowed from ODataContext, so it is left alone.
        /// </summary>
        unsafe void Cleanup()
        {
            Module1.delete(m_SSOlogin);
            m_SSOlogin = null;
        }
    }
}
