using System;
using ODataClient;

namespace ODataClient.Example
{
    /// <summary>
    /// Opens a context, logs in on it, makes an object and a method, then disposes them and the login.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            using (ODataContext context = new ODataContext())
            {
                Console.WriteLine("context opened");
                SingleSignOn login = new SingleSignOn(context);
                Console.WriteLine("LogIn: {0}", login.LogIn());

                ODataObject obj = new ODataObject();
                ODataMethod method = new ODataMethod();
                Console.WriteLine("object and method made");
                obj.Dispose();
                method.Dispose();
                Console.WriteLine("object and method disposed");

                login.Dispose();
                Console.WriteLine("login disposed; LogIn now: {0}", login.LogIn());
            }
            Console.WriteLine("context disposed");
        }
    }
}
