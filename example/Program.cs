// The start: reads typed commands from standard input, one a line, for the two clients A and B.
using System;

public static class Program
{
    public static void Main()
    {
        Driver driver = new Driver(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            driver.Run(line);
        }
    }
}
