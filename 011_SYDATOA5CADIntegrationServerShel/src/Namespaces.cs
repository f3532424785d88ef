// Namespaces the shell imports without using a type from them.
namespace ExamClientAX { internal static class NamespaceMarker { } }
