/* Stand-in for the iOS app's native side ("__Internal"): the u_ functions that IAPCallBack imports.
   Each prints its name and arguments, in the order received, on one line. The getters answer from
   this machine (host name, free bytes of the current folder's file system) or with this stand-in's
   own version; the strings they return are malloc'd, since the marshaller frees them. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/statvfs.h>

#define SAY(...) (printf(__VA_ARGS__), printf("\n"), fflush(stdout))
#define S "\"%s\""

void u_InitSDK(void) { SAY("u_InitSDK()"); }
void u_RequestQuit(void) { SAY("u_RequestQuit()"); }
void u_ShowFloatIcon(void) { SAY("u_ShowFloatIcon()"); }
void u_HideFloatIcon(void) { SAY("u_HideFloatIcon()"); }
void u_facebookBinding(void) { SAY("u_facebookBinding()"); }
void u_facebookUnBinding(void) { SAY("u_facebookUnBinding()"); }
void u_switchAByFacebook(void) { SAY("u_switchAByFacebook()"); }
void u_RequestLogin(const char *logintype) { SAY("u_RequestLogin(" S ")", logintype); }
void u_facebookSharePhoto(const char *path) { SAY("u_facebookSharePhoto(" S ")", path); }
void u_facebookShareLink(const char *s) { SAY("u_facebookShareLink(" S ")", s); }
void u_facebookInvite(const char *title, const char *msg) { SAY("u_facebookInvite(" S ", " S ")", title, msg); }
void u_SubmitData(const char *sData) { SAY("u_SubmitData(" S ")", sData); }

void u_requestPayment(const char *productId, const char *productName, const char *price, const char *Account,
	const char *orderID, const char *serverId, const char *serverName, const char *roleId, const char *roleName,
	const char *extension)
{
	SAY("u_requestPayment(" S ", " S ", " S ", " S ", " S ", " S ", " S ", " S ", " S ", " S ")", productId,
		productName, price, Account, orderID, serverId, serverName, roleId, roleName, extension);
}

char *u_getDeviceID(void)
{
	char host[256] = "";
	gethostname(host, sizeof host - 1);
	SAY("u_getDeviceID()");
	return strdup(host);
}

char *u_getSDKVersion(void)
{
	SAY("u_getSDKVersion()");
	return strdup("stand-in 1.0");
}

char *u_GetASize(void)
{
	struct statvfs fs;
	char size[32] = "0";
	if (statvfs(".", &fs) == 0)
		snprintf(size, sizeof size, "%llu", (unsigned long long)fs.f_bavail * fs.f_frsize);
	SAY("u_GetASize()");
	return strdup(size);
}
