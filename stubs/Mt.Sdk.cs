// Stand-in for the publisher's plug-in namespaces, which the scripts import and do not use; the plug-ins are not rebuilt.
namespace Mt.Sdk.PluginUtils { }

namespace Mt.Sdk.Billing { }
