/*
 * Prints the hardware report, reopens the computer with reOpenComputer, then prints it again.
 */
#:project ../src/MylibreHardwareMonitorLib.csproj
using MylibreHardwareMonitorLib;

MyHardware hardware = MyHardware.GetInstance();
Console.WriteLine(hardware.GetAllHardwareMsg());
hardware.reOpenComputer();
Console.WriteLine(hardware.GetAllHardwareMsg());
