/* Stand-in for the macOS host libraries that the program calls directly (IOKit, CoreFoundation, libobjc).
   This host has no IOKit registry and no Objective-C runtime: a service lookup finds nothing, a property or
   class is not there, and nothing is ever handed out, so there is nothing to release.
   Built as libmachost.so beside MailClient.exe; MailClient.exe.config maps the macOS library paths to it. */
#include <stddef.h>

void *IOServiceMatching(const char *name) { (void)name; return NULL; }
unsigned int IOServiceGetMatchingService(unsigned int port, void *matching) { (void)port; (void)matching; return 0; }
void *IORegistryEntryCreateCFProperty(unsigned int entry, void *key, void *allocator, unsigned int options)
{ (void)entry; (void)key; (void)allocator; (void)options; return NULL; }
int IOObjectRelease(unsigned int object) { (void)object; return 0; }

void *CFStringCreateWithCString(void *allocator, const char *text, unsigned int encoding)
{ (void)allocator; (void)text; (void)encoding; return NULL; }
long CFDataGetLength(void *data) { (void)data; return 0; }
const unsigned char *CFDataGetBytePtr(void *data) { (void)data; return NULL; }
void CFDataGetBytes(void *data, long location, long length, void *buffer) { (void)data; (void)location; (void)length; (void)buffer; }
void CFRelease(void *object) { (void)object; }

void *objc_getClass(const char *name) { (void)name; return NULL; }
void *sel_registerName(const char *name) { (void)name; return NULL; }
void *objc_msgSend(void *receiver, void *selector) { (void)receiver; (void)selector; return NULL; }
