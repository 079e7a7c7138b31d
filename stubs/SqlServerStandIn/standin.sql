-- SQL Server stand-in: T-SQL compares bit columns with 1 and 0, so PostgreSQL gets boolean = integer and boolean <> integer.
CREATE OR REPLACE FUNCTION public.standin_bool_eq_int(boolean, integer) RETURNS boolean AS 'SELECT $1 = ($2 <> 0)' LANGUAGE sql IMMUTABLE;
CREATE OR REPLACE FUNCTION public.standin_bool_ne_int(boolean, integer) RETURNS boolean AS 'SELECT $1 <> ($2 <> 0)' LANGUAGE sql IMMUTABLE;
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
    CREATE OPERATOR public.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.standin_bool_eq_int, NEGATOR = <>);
    CREATE OPERATOR public.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = public.standin_bool_ne_int, NEGATOR = =);
  END IF;
END $$;
