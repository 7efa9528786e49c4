namespace PrefixIt
{
    using System;

    /// <summary>
    /// The program's start: runs the PrefixIt unit's body.
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            Unit.PrefixIt();
        }
    }
}
