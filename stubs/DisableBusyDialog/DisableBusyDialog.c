/*
 * Stand-in for the product's native DisableBusyDialog.dll, which the EB add-on's LoginCommand
 * calls before login. On Windows it turns off the OLE "server busy" dialog for the calls into the
 * integration shell; Mono has no OLE message filter, so there is nothing to turn off here.
 * Returns non-zero: the dialog is off.
 */
int DisableServerBusyDialog(void)
{
    return 1;
}
