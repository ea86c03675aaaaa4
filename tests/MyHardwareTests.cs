/*
 * Checks MyHardware against the stub devices: GetInstance hands out one shared object, the report
 * holds a CPU block and then a Memory block of sensor lines, and reopening lists each device only
 * once. The Device class is a fake IHardware that adds its name to a shared list when updated.
 * That list shows the order in which UpdateVisitor reaches a device and its sub-hardware.
 */
using LibreHardwareMonitor.Hardware;
using MylibreHardwareMonitorLib;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class MyHardwareTests
{
    // A device's sensors, each with a value, then "/p".
    const string Block = @"([^,;/]+,(Load|Data),[^;]+;/n)+/p";

    [Fact]
    public void GetInstanceReturnsTheOneSharedInstance()
    {
        Assert.Same(MyHardware.GetInstance(), MyHardware.GetInstance());
    }

    [Fact]
    public void ReportHasABlockForEachDeviceWithTheirSensorValues()
    {
        Assert.Matches("^CPU,Cpu:/n" + Block + "Memory,Memory:/n" + Block + "$", MyHardware.GetInstance().GetAllHardwareMsg());
    }

    [Fact]
    public void ReOpenComputerListsEachDeviceOnce()
    {
        MyHardware hardware = MyHardware.GetInstance();
        hardware.reOpenComputer();
        string report = hardware.GetAllHardwareMsg();
        Assert.Single(Regex.Matches(report, ",Cpu:/n"));
        Assert.Single(Regex.Matches(report, ",Memory:/n"));
    }

    [Fact]
    public void UpdateVisitorUpdatesSubHardwareAfterItsDevice()
    {
        var updated = new List<string>();
        new Device("device", updated, new Device("sub", updated)).Accept(new UpdateVisitor());
        Assert.Equal(["device", "sub"], updated);
    }

    class Device(string name, List<string> updated, params IHardware[] subHardware) : IHardware
    {
        public string Name => name;
        public HardwareType HardwareType => HardwareType.Cpu;
        public IHardware[] SubHardware => subHardware;
        public ISensor[] Sensors => [];
        public void Update() => updated.Add(name);
        public void Accept(IVisitor visitor) => visitor.VisitHardware(this);
    }
}
