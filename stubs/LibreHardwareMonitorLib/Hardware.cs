// Stand-in for the LibreHardwareMonitorLib package, which no registry here serves: only the members
// that MylibreHardwareMonitorLib calls. On Linux it reads the CPU load from /proc/stat and the memory
// from /proc/meminfo. GPU, network and storage devices are not read: it lists none of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LibreHardwareMonitor.Hardware
{
    // In the order of MyHardware's SensorTypeList and HardwareTypeList.
    public enum SensorType { Voltage, Current, Power, Clock, Temperature, Load, Frequency, Fan, Flow, Control, Level, Factor, Data, SmallData, Throughput, TimeSpan, Energy, Noise }
    public enum HardwareType { Motherboard, SuperIO, Cpu, Memory, GpuNvidia, GpuAmd, GpuIntel, Storage, Network, Cooler, EmbeddedController, Psu, Battery }

    public interface IVisitor
    {
        void VisitComputer(IComputer computer);
        void VisitHardware(IHardware hardware);
        void VisitSensor(ISensor sensor);
        void VisitParameter(IParameter parameter);
    }

    public interface IParameter { }

    public interface IComputer { void Traverse(IVisitor visitor); }

    public interface ISensor
    {
        string Name { get; }
        SensorType SensorType { get; }
        float? Value { get; }
    }

    public interface IHardware
    {
        string Name { get; }
        HardwareType HardwareType { get; }
        IHardware[] SubHardware { get; }
        ISensor[] Sensors { get; }
        void Update();
        void Accept(IVisitor visitor);
    }

    class Sensor(string name, SensorType type) : ISensor
    {
        public string Name => name;
        public SensorType SensorType => type;
        public float? Value { get; set; }
    }

    class Hardware(string name, HardwareType type, Action read, params ISensor[] sensors) : IHardware
    {
        public string Name => name;
        public HardwareType HardwareType => type;
        /// <summary>
        /// SubHardware is always empty in this stub, whereas in LibreHardwareMonitor a motherboard
        /// lists its Super I/O chips as sub-hardware.
        /// </summary>
        public IHardware[] SubHardware => [];
        public ISensor[] Sensors => sensors;
        public void Update() => read();
        public void Accept(IVisitor visitor) => visitor.VisitHardware(this);
    }

    public class Computer : IComputer
    {
        public bool IsCpuEnabled { get; set; }
        public bool IsGpuEnabled { get; set; }
        public bool IsMemoryEnabled { get; set; }
        public bool IsNetworkEnabled { get; set; }
        public bool IsStorageEnabled { get; set; }
        public List<IHardware> Hardware { get; } = new List<IHardware>();

        public void Open()
        {
            if (IsCpuEnabled && File.Exists("/proc/stat")) Hardware.Add(Cpu());
            if (IsMemoryEnabled && File.Exists("/proc/meminfo")) Hardware.Add(Memory());
        }

        public void Close() => Hardware.Clear();

        public void Accept(IVisitor visitor) => visitor.VisitComputer(this);

        public void Traverse(IVisitor visitor)
        {
            foreach (IHardware hardware in Hardware) hardware.Accept(visitor);
        }

        // Load since the previous update (since boot on the first), from /proc/stat's "cpu" line.
        static Hardware Cpu()
        {
            var load = new Sensor("CPU Total", SensorType.Load);
            long idle0 = 0, total0 = 0;
            return new Hardware("CPU", HardwareType.Cpu, () =>
            {
                long[] f = File.ReadLines("/proc/stat").First().Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Skip(1).Take(8).Select(long.Parse).ToArray();
                long idle = f[3] + f[4], total = f.Sum();
                if (total > total0) load.Value = 100f * (1 - (float)(idle - idle0) / (total - total0));
                idle0 = idle;
                total0 = total;
            }, load);
        }

        static Hardware Memory()
        {
            var used = new Sensor("Memory Used", SensorType.Data);
            var available = new Sensor("Memory Available", SensorType.Data);
            var load = new Sensor("Memory", SensorType.Load);
            return new Hardware("Memory", HardwareType.Memory, () =>
            {
                var gb = File.ReadLines("/proc/meminfo").Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    .ToDictionary(f => f[0], f => long.Parse(f[1]) / 1048576f);
                float total = gb["MemTotal:"];
                available.Value = gb["MemAvailable:"];
                used.Value = total - available.Value;
                load.Value = 100 * used.Value / total;
            }, used, available, load);
        }
    }
}
