/*
 * Drives the scene from standard input, printing its picture after every command until quit or
 * input ends.
 */
using System;
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
scene world = new scene();
Console.Write(world.Picture());
string line;
while (!world.quit && (line = Console.ReadLine()) != null)
{
    world.Command(line);
    Console.Write(world.Picture());
}
