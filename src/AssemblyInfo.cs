#region Using directives

using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

#endregion

#region Assembly Attributes

[assembly: AssemblyTitle("OpusFSI")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("OpusFSI LanriZo Controller")]
[assembly: AssemblyCopyright("OpusFSI (c) 2020")]
[assembly: AssemblyTrademark("OpusFSI LanriZo Controller")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyFileVersion("6.3.3.7")]
[assembly: CLSCompliant(true)]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("6.3.3.7")]

[module: UnverifiableCode]

#endregion
