// Stand-in for the SimpleJSON library: TitleManager names the namespace and uses nothing of it.
namespace SimpleJSON { }
