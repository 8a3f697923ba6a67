// Stand-in for .NET Core's System.Linq.Expressions 4.2.1.0, which EF6's own command-line tool (ef6.dll from the
// EntityFramework package's tools/netcoreapp3.0, run by run/migrate.sh under mono) references for the types of C#
// `dynamic`. Mono has no such assembly: its facade of that name does not forward CallSite<T>, so ef6.dll stops
// at its first command. This one forwards those types to Mono's System.Core; it goes only into the ef6 run folder
// (.data/ef6), never into src/bin. Mono does not check the strong name of an assembly found in that folder, so
// it is not signed. (The tools/net45 ef6.exe cannot run under mono: it hands its reporter to another AppDomain
// through RemotingServices.GetEnvoyChainForProxy, which is null there.)
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(CallSite))]
[assembly: TypeForwardedTo(typeof(CallSite<>))]
[assembly: TypeForwardedTo(typeof(CallSiteBinder))]
[assembly: TypeForwardedTo(typeof(DynamicAttribute))]
[assembly: TypeForwardedTo(typeof(ExpressionType))]
