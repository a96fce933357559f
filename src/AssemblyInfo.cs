using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// 有关程序集的一般信息由以下
// 控制。更改这些特性值可修改与程序集关联的
// 信息。
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// 将 ComVisible 设置为 false 使此程序集中的
// 对 COM 组件不可见。如果需要从 COM 访问此程序集内的类型
// 请将此类型的 ComVisible 属性设置为 true。
[assembly: ComVisible(false)]

// 如果此项目向 COM 公开，则下列 GUID 用于类型库的 ID
[assembly: Guid("918f3124-c203-43a8-9dc0-69c8dfc99735")]

// 程序集的版本信息由下面四个值组成:
//
//      主版本
//      次版本
//      内部版本
//      修订号
//
[assembly: AssemblyVersion("1.0.0.4")]
