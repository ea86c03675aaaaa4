/*
 * Builds one shared LibreHardwareMonitor Computer, with CPU, GPU, memory, network and storage
 * monitoring turned on, and turns its sensor readings into a single text string. GetInstance
 * creates the object on first use, and its constructor opens the Computer. GetAllHardwareMsg first
 * runs UpdateVisitor to refresh every device, then walks hardware, sub-hardware and sensors to
 * build the text. reOpenComputer closes and reopens that same Computer.
 */
using LibreHardwareMonitor.Hardware;
using System;
using System.Collections.Generic;

namespace MylibreHardwareMonitorLib
{
    public class MyHardware
    {
        /// <summary>
        /// 获取 MyHardware的实例。单例模式
        /// </summary>
        public static MyHardware GetInstance()
        {
            // Only the first call constructs the object and opens the monitor; later calls return
            // that same instance.
            if (instance == null)
            {
                instance = new MyHardware();
            }
            return instance;
        }

        /// <summary>
        /// 构造方法，对对象属性进行初始化
        /// </summary>
        private MyHardware()
        {
            computer = new Computer()
            {
                IsCpuEnabled = true,
                IsGpuEnabled = true,
                IsMemoryEnabled = true,
                IsNetworkEnabled = true,
                IsStorageEnabled = true
            };
            updateVisitor = new UpdateVisitor();
            // These lists are indexed by the enum's integer value, so their order must match the
            // SensorType and HardwareType declarations; for example, HardwareType value 2 maps to
            // "Cpu".
            SensorTypeList = new List<String>() { "Voltage", "Current", "Power", "Clock", "Temperature", "Load", "Frequency", "Fan", "Flow", "Control", "Level", "Factor", "Data", "SmallData", "Throughput", "TimeSpan", "Energy", "Noise"};
            HardwareTypeList= new List<String>() { "Motherboard", "SuperIO", "Cpu", "Memory", "GpuNvidia", "GpuAmd", "GpuIntel", "Storage", "Network", "Cooler", "EmbeddedController", "Psu", "Battery" };
            computer.Open();
        }
        /// <summary>
        /// 获取所有硬件的传感器信息
        /// </summary>
        public String GetAllHardwareMsg()
        {
            string returnString = "";
            // Refreshes every device before any value is read, so the text reflects current
            // readings.
            computer.Accept(updateVisitor);
            foreach (IHardware hardware in computer.Hardware)
            {
                // Each hardware block starts with "name,type:" plus the literal text "/n", and
                // ends with the literal text "/p".
                returnString += hardware.Name+ "," + HardwareTypeList[(int)hardware.HardwareType] + ":/n";
                foreach (IHardware subhardware in hardware.SubHardware)
                {
                    foreach (ISensor sensor in subhardware.Sensors)
                    {
                        // The sub-hardware name is joined to the sensor name with no separator; a
                        // null Value gives an empty value field.
                        returnString += subhardware.Name + sensor.Name 
                            + "," + SensorTypeList[(int)sensor.SensorType] + "," 
                            + sensor.Value.ToString() + ";/n";
                    }
                }
                foreach (ISensor sensor in hardware.Sensors)
                {
                    returnString += sensor.Name + "," + SensorTypeList[(int)sensor.SensorType] + "," + sensor.Value.ToString() + ";/n";
                }
                returnString += "/p";
            }
            return returnString;
        }

        public void reOpenComputer()
        {
            // Reopens the same Computer, so the next GetAllHardwareMsg reads freshly opened
            // hardware.
            computer.Close();
            System.Threading.Thread.Sleep(20);
            computer.Open();
        }
        private static MyHardware instance;
        private static UpdateVisitor updateVisitor;
        Computer computer;
        private static List<String> SensorTypeList ;
        private static List<String> HardwareTypeList;
    }

    public class UpdateVisitor : IVisitor
    {
        
        public void VisitComputer(IComputer computer)
        {
            computer.Traverse(this);
        }
        public void VisitHardware(IHardware hardware)
        {
            hardware.Update();
            // Recursing into sub-hardware updates the nested devices whose sensors
            // GetAllHardwareMsg reads.
            foreach (IHardware subHardware in hardware.SubHardware) subHardware.Accept(this);
        }
        /// <summary>
        /// Sensors and parameters need no action, because updating the hardware refreshes them.
        /// </summary>
        public void VisitSensor(ISensor sensor) { }
        public void VisitParameter(IParameter parameter) { }
    }

}
