/*
 * Stand-in for shfolder.dll's SHGetFolderPath, which 027's Ole32.GetAllUserPath calls for the
 * all-users documents folder (CSIDL_COMMON_DOCUMENTS, 0x2e) and whose parent it takes as the
 * all-users folder; Mono has no shfolder. The all-users folder is $ALLUSERSPROFILE, else
 * $HOME/AllUsers; its documents folder is Documents beneath it. Other folders are not known here
 * (E_FAIL). The path is written as the caller's (Mono's: UTF-8) string. Built as libshfolder.so
 * beside 027 (its dll map sends "shfolder.dll " here).
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

#define CSIDL_COMMON_DOCUMENTS 0x2e
#define MAX_PATH 260
#define E_FAIL ((int32_t)0x80004005)

int32_t SHGetFolderPath(void *hwndOwner, int32_t nFolder, void *hToken, uint32_t dwFlags, char *pszPath)
{
    if ((nFolder & 0xff) != CSIDL_COMMON_DOCUMENTS)
        return E_FAIL;
    const char *all = getenv("ALLUSERSPROFILE");
    const char *home = getenv("HOME");
    if (all && *all)
        snprintf(pszPath, MAX_PATH, "%s/Documents", all);
    else
        snprintf(pszPath, MAX_PATH, "%s/AllUsers/Documents", home ? home : "/tmp");
    return 0;
}
