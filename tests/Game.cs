using System.IO;

// Drives the example's two clients with typed commands and hands back what they printed.
public class Game
{
    readonly StringWriter output = new StringWriter();
    readonly Driver driver;

    public Game()
    {
        driver = new Driver(output);
    }

    public string Do(string commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in commands.Split('\n'))
        {
            driver.Run(line);
        }
        return output.ToString();
    }
}
