/* Stand-in for the native iOS code that IOSBridge imports from "__Internal": the alert and the
   share sheet are printed as plain lines, and sharing is always possible. The alert's answer comes
   back as the device would send it, as AlertClicked(ID) on the object "root" (the example's
   "alert ID" command). Built by Stubs.csproj into lib__Internal.so. */
#include <stdio.h>

void _AddNotification(const char *title, const char *body, const char *cancelLabel,
                      const char *firstLabel, const char *secondLabel)
{
    printf("Alert: %s | %s | 0: %s, 1: %s, 2: %s\n", title, body, cancelLabel, firstLabel, secondLabel);
    fflush(stdout);
}

void _ShowShare(const char *text)
{
    printf("Share: %s\n", text);
    fflush(stdout);
}

int _CanShare(void)
{
    return 1;
}
