/*
 * Stand-in for the product's native EAPUILotInput.dll, whose exports open its settings dialogs
 * for batch input (the attribute-to-file-property map and the match rule). Those dialogs are the
 * product's own native UI, not rebuilt here: each export says on stderr that the dialog is not
 * available and returns, so the menu commands that call them run. Built as libEAPUILotInput.so
 * beside the controls part (005).
 */
#include <stdio.h>

void OnSettingPropertyMap(void)
{
    fputs("EAPUILotInput: the property map settings dialog is not available here\n", stderr);
}

void *OnSettingMatchRule(void)
{
    fputs("EAPUILotInput: the match rule settings dialog is not available here\n", stderr);
    return NULL;
}
